/*
 * Maps RecProfileWriteType to localized display text and back, and to the CameraSequenceReason
 * used for recordings.
 */
using System;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	public static class RecProfileWriteTypeExtension
	{
		//*********************************************************************
		/// <summary>
		/// Получить строковое представление типа записи профиля записи на языке пользователя
		/// </summary>
		public static string ToUserString(this RecProfileWriteType writeType)
		{
			// Values other than the three named members show the shared unknown text.
			switch (writeType)
			{
				case RecProfileWriteType.Demand:
					return Resources.RecProfileWriteType_Demand;
				
				case RecProfileWriteType.Constant:
					return Resources.RecProfileWriteType_Constant;
				
				case RecProfileWriteType.Motion:
					return Resources.RecProfileWriteType_Motion;
				
				default:
					return Resources.EnumExtensions_shared_Unknown;
			}	
		}

        //*********************************************************************
        /// <summary>
        /// Получить причину записи на основе типа записи профиля записи.
        /// </summary>
        public static CameraSequenceReason ToReason(this RecProfileWriteType writeType)
        {
            // Demand and any unlisted value map to CameraSequenceReason.Demand.
            switch (writeType)
            {
                case RecProfileWriteType.Constant:
                    return CameraSequenceReason.Constant;

                case RecProfileWriteType.Motion:
                    return CameraSequenceReason.Motion;

                default:
                    return CameraSequenceReason.Demand;
            }
        }

        //*********************************************************************
        /// <summary>
        /// Получить тип записи профиля записи на основе его сткроквого представления на языке пользователя.
        /// </summary>
        public static RecProfileWriteType FromUserString(string userString)
        {
            // Compares with the texts ToUserString returns, ignoring case under current culture
            // rules. Only Constant and Motion are tested, so the Demand text, null and any unknown
            // text all give Demand.
            if (String.Equals(userString, ToUserString(RecProfileWriteType.Constant),
                              StringComparison.CurrentCultureIgnoreCase))
            {
                return RecProfileWriteType.Constant;
            }
            if (String.Equals(userString, ToUserString(RecProfileWriteType.Motion),
                              StringComparison.CurrentCultureIgnoreCase))
            {
                return RecProfileWriteType.Motion;
            }
            return RecProfileWriteType.Demand;
        }
	}
}
