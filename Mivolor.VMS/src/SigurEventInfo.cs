/*
 * Carries one Sigur event: its time, event type, access point id, object id and direction. It
 * renders the event as a short text, a long user text, or a CSV line. The two extension classes
 * map the enums to user text: enum names when the application culture is not Russian, fixed
 * Russian phrases otherwise. FromUserString reverses that mapping with a linear search over the
 * enum values.
 */
using System.Text;
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public class SigurEventInfo : CameraEventInfo
	{
		#region ================== PUBLIC ==================

		/// <summary>
		/// Of the three renderings, only the CSV line includes the time.
		/// </summary>
		public DateTime Time;

		public SigurEventType EventType;

		public int APID;

		public int ObjectID;

		public SigurDirection Direction;

		#endregion

		#region ================== PUBLIC ==================

		public SigurEventInfo()
		{
		}

		public SigurEventInfo(SigurEventInfo sei)
			: base(sei)
		{
			// All five fields are value types, so the copy shares no state with the source.
			this.EventType = sei.EventType;
			this.Time = sei.Time;
			this.APID = sei.APID;
			this.ObjectID = sei.ObjectID;
			this.Direction = sei.Direction;
		}

		public override string GetShortUserDescription()
		{
			return EventType.ToUserString();
		}

		/// <summary>
		/// Produces four lines (type, access point, object, direction) with no trailing newline. In
		/// both languages the event type appears as its enum name, while the direction is
		/// localized.
		/// </summary>
		public override string GetLongUserDescription()
		{
			var sb = new StringBuilder();
			if (!GlobalAppConfig.IsRussianCulture)
			{
				sb.Append("Type: ");
				sb.Append(EventType.ToString());
				sb.Append(Environment.NewLine);

				sb.Append("APID: ");
				sb.Append(APID);
				sb.Append(Environment.NewLine);

				sb.Append("ObjectID: ");
				sb.Append(ObjectID);
				sb.Append(Environment.NewLine);

				sb.Append("Direction: ");
				sb.Append(Direction.ToUserString());
			}
			else
			{
				sb.Append("Тип события: ");
				sb.Append(EventType.ToString());
				sb.Append(Environment.NewLine);

				sb.Append("Идентификатор точки доступа: ");
				sb.Append(APID);
				sb.Append(Environment.NewLine);

				sb.Append("Идентификатор объекта/сотрудника: ");
				sb.Append(ObjectID);
				sb.Append(Environment.NewLine);

				sb.Append("Направление: ");
				sb.Append(Direction.ToUserString());
			}

			return sb.ToString();
		}

		public override string GetCsvDescription()
		{
			// The output is semicolon-separated key=value pairs. The time is formatted to
			// milliseconds with no zone suffix, and the enums appear as their names, unlocalized.
			return
				"EventType=" + EventType.ToString() +
				";RealTime=" + Time.ToString("yyyy-MM-ddTHH:mm:ss.fff") +
				";APID=" + APID.ToString() +
				";ObjectID=" + ObjectID.ToString() +
				";Direction=" + Direction.ToString();
		}

		public override object Clone()
		{
			return new SigurEventInfo(this);
		}

		#endregion

	}

	public static class SigurDirectionExtension
	{
		public static string ToUserString(this SigurDirection type)
		{
			// Outside Russian culture the enum name is returned, for example Exit gives "Exit".
			if (!GlobalAppConfig.IsRussianCulture)
				return type.ToString();
			
			switch (type)
			{
				case SigurDirection.None:
					return "Неизвестно";
				case SigurDirection.Exit:
					return "Выход";
				case SigurDirection.Entrance:
					return "Вход";
			}

			// Any value outside None, Exit and Entrance returns "?".
			return "?";
		}

		public static SigurDirection? FromUserString(string typeString)
		{
			// The input is compared with each value's rendering in the current culture, ignoring
			// case, so an English name does not match while the Russian culture is active. The
			// first value in Enum.GetValues order wins, and no match returns null.
			foreach (SigurDirection type in Enum.GetValues(typeof(SigurDirection)))
			{
				if (type.ToUserString().Equals(typeString, StringComparison.CurrentCultureIgnoreCase))
					return type;
			}

			return null;
		}
	}

	public static class SigurEventTypeExtension
	{
		public static string ToUserString(this SigurEventType type)
		{
			if (!GlobalAppConfig.IsRussianCulture)
				return type.ToString();

			switch (type)
			{
				// Event1 to Event6 cover a registered break-in and the registered passes, which
				// differ by how the pass was allowed.
				case SigurEventType.Event1:
					return "Зарегистрирован взлом";
				case SigurEventType.Event2:
					return "Зарегистрирован проход в разблокированном режиме";
				case SigurEventType.Event3:
					return "Зарегистрирован проход, санкционированный с кнопки";
				case SigurEventType.Event4:
					return "Зарегистрирован проход";
				case SigurEventType.Event5:
					return "Зарегистрирован проход при открытой двери";
				case SigurEventType.Event6:
					return "Зарегистрирован проезд по путевому листу";
				// Event7 to Event15 are access denials; each one after Event7 names its reason.
				case SigurEventType.Event7:
					return "Доступ запрещен";
				case SigurEventType.Event8:
					return "Доступ запрещен. Введен неверный PIN-код.";
				case SigurEventType.Event9:
					return "Доступ запрещен. Контроллер не готов.";
				case SigurEventType.Event10:
					return "Доступ запрещен. Неизвестный код пропуска.";
				case SigurEventType.Event11:
					return "Доступ запрещен. Режим не позволяет проход.";
				case SigurEventType.Event12:
					return "Доступ запрещен. Нет допуска на точку доступа.";
				case SigurEventType.Event13:
					return "Доступ запрещен. Нет допуска в это время.";
				case SigurEventType.Event14:
					return "Доступ запрещен. Повторный проход.";
				case SigurEventType.Event15:
					return "Доступ запрещен. Срок действия ключа истек.";
				// Event16 to Event21 cover fire alarm unlock and its end, the controller case
				// opening and closing, and loss and return of the access point link.
				case SigurEventType.Event16:
					return "Пожарная тревога! Произведена аварийная разблокировка.";
				case SigurEventType.Event17:
					return "Пожарная тревога завершена";
				case SigurEventType.Event18:
					return "Корпус контроллера открыт";
				case SigurEventType.Event19:
					return "Корпус контроллера закрыт";
				case SigurEventType.Event20:
					return "Связь с точкой доступа потеряна";
				case SigurEventType.Event21:
					return "Связь с точкой доступа восстановлена";
				// Event22 to Event27 cover gate closing and opening, access granted, door hold
				// start, double identification timeout and access refusal.
				case SigurEventType.Event22:
					return "Закрытие ворот";
				case SigurEventType.Event23:
					return "Открытие ворот";
				case SigurEventType.Event24:
					return "Доступ разрешен";
				case SigurEventType.Event25:
					return "Удержание двери в открытом состоянии начато";
				case SigurEventType.Event26:
					return "Истек таймаут двойной идентификации";
				case SigurEventType.Event27:
					return "Отказ от доступа";
				// Event28 to Event40 cover switching between mains and battery power, access point
				// modes, security loop states, door closed and open, door hold end, and the wait
				// for guard approval.
				case SigurEventType.Event28:
					return "Переход на работу от сети (восстановление питания)";
				case SigurEventType.Event29:
					return "Переход на работу от аккумулятора (потеря сетевого питания)";
				case SigurEventType.Event30:
					return "Установка режима точки доступа \"Нормальный\"";
				case SigurEventType.Event31:
					return "Установка режима точки доступа \"Заблокированный\"";
				case SigurEventType.Event32:
					return "Установка режима точки доступа \"Разблокированный\"";
				case SigurEventType.Event33:
					return "Переход охранного шлейфа в статус \"не активен\" (снятие шлейфа)";
				case SigurEventType.Event34:
					return "Переход охранного шлейфа в статус \"активен\" (взятие шлейфа)";
				case SigurEventType.Event35:
					return "Переход охранного шлейфа в статус \"тревога\" (тревога шлейфа)";
				case SigurEventType.Event36:
					return "Переход точки доступа в состояние \"закрыта\" (закрытие двери)";
				case SigurEventType.Event37:
					return "Переход точки доступа в состояние \"открыта\" (открытие двери)";
				case SigurEventType.Event38:
					return "Удержание двери в открытом состоянии закончено";
				case SigurEventType.Event39:
					return "Начало ожидания санкции охраны";
				case SigurEventType.Event40:
					return "Окончание ожидания санкции охраны";
			}

			// Values outside Event1 to Event40 return "?".
			return "?";
		}

		public static SigurEventType? FromUserString(string typeString)
		{
			// Same search as the direction version: a match in the current culture, ignoring case,
			// with the first value in enum order winning and null when nothing matches.
			foreach (SigurEventType type in Enum.GetValues(typeof(SigurEventType)))
			{
				if (type.ToUserString().Equals(typeString, StringComparison.CurrentCultureIgnoreCase))
					return type;
			}

			return null;
		}
	}
}
