using System.Collections.Generic;

namespace Mivolor.VMS
{
    /// <summary>
    /// Расширения для типа повторения задачи по расписанию.
    /// </summary>
    public static class ScheduleRepeatTypeExtension
    {
        /// <summary>
        /// Возвращает строковое представление ScheduleRepeatType, 
        /// предназначенное для отображения в пользовательскомм интерфейсе.
        /// </summary>
        /// <param name="type">Объект, для которого необходимо получить строковое представление.</param>
        /// <returns>Строковое представление.</returns>
        public static string ToUserString(this ScheduleRepeatType type)
        {
            // An unknown or None value falls through to the None string, so this method never
            // returns null for an enum value.
            switch (type)
            {
                case ScheduleRepeatType.BySeconds:
                    return Properties.Resources.ScheduleRepeatType_BySeconds;
                case ScheduleRepeatType.ByMinutes:
                    return Properties.Resources.ScheduleRepeatType_ByMinutes;
                case ScheduleRepeatType.ByHours:
                    return Properties.Resources.ScheduleRepeatType_ByHours;
                case ScheduleRepeatType.ByDays:
                    return Properties.Resources.ScheduleRepeatType_ByDays;
                case ScheduleRepeatType.ByWeeks:
                    return Properties.Resources.ScheduleRepeatType_ByWeeks;
                case ScheduleRepeatType.ByMonths:
                    return Properties.Resources.ScheduleRepeatType_ByMonths;

                default:
                    return Properties.Resources.ScheduleRepeatType_None;
            }
		}

        /// <summary>
        /// Возвращает значение ScheduleRepeatType, соответствующее заданной строке.
        /// </summary>
        /// <param name="userString">Строка, для которой необходимо получить значение ScheduleRepeatType.</param>
        /// <returns>ScheduleRepeatType, соответствующий заданной строке.</returns>
        public static ScheduleRepeatType FromUserString(string userString)
		{
            // The search goes over every enum value, None included, and compares each display
            // string ignoring case under the current culture. This matches the localized resources
            // but depends on the current UI culture.
            foreach (ScheduleRepeatType type in System.Enum.GetValues(typeof(ScheduleRepeatType)))
            {
                if (string.Compare(ToUserString(type), userString, System.StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return type;
                }
            }

            // A string that matches nothing is mapped to None and no exception is thrown.
            return ScheduleRepeatType.None;
        }

        ///<summary>
        /// Возвращает значения всех типов повтора задачи.
        /// </summary>
        /// <returns>Строки со значениями типов повтора.</returns>
        public static List<string> GetAllUserStrings()
        {
            List<string> strings = new List<string>();

            // The list follows the order of the enum values and includes the None entry, so it
            // lines up index by index with Enum.GetValues.
            foreach (ScheduleRepeatType type in System.Enum.GetValues(typeof(ScheduleRepeatType)))
            {
                strings.Add(ToUserString(type));
            }

            return strings;
        }
    }
}
