/*
 * Lists the RFID event codes with explicit numeric values and converts them to and from
 * user-facing text. ToUserString gives the enum name unless the global configuration reports a
 * Russian culture, in which case it returns a fixed Russian phrase per value. FromUserString
 * reverses that by trying every defined value, so it accepts whichever text form the current
 * setting produces.
 */
using System;

namespace Mivolor.VMS
{
	public enum RdcRfidEventType
	{
		/// <summary>
		/// Zero is also the Type a new RdcRfidEventInfo has until something assigns it.
		/// </summary>
		Unspecified = 0,
		CorrectPassEvent = 1,
		DeniedPassEvent = 2,
		CorrectSpecialPassEvent = 3,
		WarningPassEvent = 4,
		FailedControllerEvent = 5,
		ReconectedControllerEvent = 6,
		FailedCameraEvent = 7,
		ReconectedCameraEvent = 8,
		FailedSQLServerEvent = 9,
		ReconectedSQLServerEvent = 10,
		FailedDecisionServerEvent = 11,
		ReconnectedDecisionServerEvent = 12,
		MovingWithoutPassEvent = 13,
		ObjectShiftEvent = 14,
		ObjectMoveEvent = 15,
		RepressionRFIDEvent = 16,
		ReserveRFID1 = 17,
        ReserveRFID2 = 18,
    }

    public static class RdcRfidEventTypeExtension
	{
		public static string ToUserString(this RdcRfidEventType type)
        {
            // Outside the Russian culture the result is the identifier itself, e.g.
            // "ObjectMoveEvent", and that is then the form FromUserString must be given.
            if (!GlobalAppConfig.IsRussianCulture)
            {
                return type.ToString();
            }

            if (type == RdcRfidEventType.Unspecified)
            {
                return "Неизвестный тип";
            }
            if (type == RdcRfidEventType.CorrectPassEvent)
            {
                return "Проход зарегистрированной корректной паллеты";
            }
            if (type == RdcRfidEventType.DeniedPassEvent)
            {
                return "Проход незарегистрированой/некорректной паллеты";
            }
            if (type == RdcRfidEventType.CorrectSpecialPassEvent)
            {
                return "Проход корректной паллеты со спецпризнаками";
            }
            if (type == RdcRfidEventType.WarningPassEvent)
            {
                return "Проход корректной нестандартной паллеты";
            }
            if (type == RdcRfidEventType.FailedControllerEvent)
            {
                return "Перестал отвечать IMPINJ или UNC контроллер";
            }
            if (type == RdcRfidEventType.ReconectedControllerEvent)
            {
                return "Переподключился IMPINJ или UNC контроллер";
            }
            if (type == RdcRfidEventType.FailedCameraEvent)
            {
                return "Перестала отвечать IP камера";
            }
            if (type == RdcRfidEventType.ReconectedCameraEvent)
            {
                return "Переподключилась IP камера";
            }
            if (type == RdcRfidEventType.FailedSQLServerEvent)
            {
                return "Перестал отвечать SQL сервер";
            }
            if (type == RdcRfidEventType.ReconectedSQLServerEvent)
            {
                return "Переподключился SQL сервер";
            }
            if (type == RdcRfidEventType.FailedDecisionServerEvent)
            {
                return "Перестал отвечать сервер принятия решений";
            }
            if (type == RdcRfidEventType.ReconnectedDecisionServerEvent)
            {
                return "Переподключился сервер принятия решений";
            }
            if (type == RdcRfidEventType.MovingWithoutPassEvent)
            {
                return "Зарегистрирован проход через ворота без изделий";
            }
            if (type == RdcRfidEventType.ObjectShiftEvent)
            {
                return "Смещение объекта";
            }
            if (type == RdcRfidEventType.ObjectMoveEvent)
            {
                return "Перемещение объекта";
            }
            if (type == RdcRfidEventType.RepressionRFIDEvent)
            {
                return "Подавление меток";
            }
            if (type == RdcRfidEventType.ReserveRFID1)
            {
                return "Резерв 1";
            }
            if (type == RdcRfidEventType.ReserveRFID2)
            {
                return "Резерв 2";
            }

            // Reached only for a numeric value with no named member, such as 19 cast to the enum;
            // FromUserString never yields it because it tries defined values only.
            return "?";
        }

		/// <summary>
		/// Compares case-insensitively with the current culture and returns the first defined value
		/// whose text matches; null or unmatched input gives null. Because the texts depend on
		/// IsRussianCulture at call time, a string produced under one setting may not parse under
		/// the other.
		/// </summary>
		public static RdcRfidEventType? FromUserString(string typeString)
		{
			foreach (RdcRfidEventType type in Enum.GetValues(typeof(RdcRfidEventType)))
			{
				if (type.ToUserString().Equals(typeString, StringComparison.CurrentCultureIgnoreCase))
				{
					return type;
				}
			}

			return null;
		}
	}
}
