/*
 * Turns each counter auto-reset period into localized text for display, and turns that text back
 * into a period. ToUserString picks a resource string for each named value and falls back to a
 * shared "unknown" string. FromUserString runs every enum value through ToUserString and compares
 * the result with the input, ignoring case under the current culture. The round trip only works
 * while the resource strings stay distinct.
 */
using System;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	public enum CounterAutoResetPeriod
	{
		Never,
		Day,
		Week,
		Month,
		Year
	}

	public static class CounterAutoResetPeriodExtension
	{
        public static String ToUserString (this CounterAutoResetPeriod type)
        {
            switch (type)
            {
                case CounterAutoResetPeriod.Never:
                    return Resources.CounterAutoResetPeriod_Never;
                case CounterAutoResetPeriod.Day:
                    return Resources.CounterAutoResetPeriod_Day;
                case CounterAutoResetPeriod.Week:
                    return Resources.CounterAutoResetPeriod_Week;
                case CounterAutoResetPeriod.Month:
                    return Resources.CounterAutoResetPeriod_Month;
                case CounterAutoResetPeriod.Year:
                    return Resources.CounterAutoResetPeriod_Year;

                default:
                    return Resources.EnumExtensions_shared_Unknown;
            }
        }

        /// <summary>
        /// Returns the first period whose text matches. Input that matches nothing falls back to
        /// Never, so a real "Never" cannot be told apart from text that was not recognized.
        /// </summary>
        public static CounterAutoResetPeriod FromUserString(string userString)
        {
            foreach (CounterAutoResetPeriod value in Enum.GetValues(typeof(CounterAutoResetPeriod)))
            {
                if (String.Compare(ToUserString(value), userString, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return value;
                }
            }
            return CounterAutoResetPeriod.Never;
        }

	}
}
