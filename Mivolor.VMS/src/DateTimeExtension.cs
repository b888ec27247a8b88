/*
 * Formats DateTime values as zero-padded times and as invariant network timestamps, and parses
 * such timestamps back. The time helpers check whether the current culture's pattern is exactly
 * the 12-hour "h:mm:ss tt" or "h:mm tt". If so, they pad the hour to two digits and keep the AM/PM
 * marker; otherwise they use the 24-hour HH form.
 */
#region

using System;
using System.Globalization;

#endregion

namespace Mivolor.VMS
{
    public static class DateTimeExtension
    {
        public static String ToLongTimeWithMs(this DateTime time)
        {
            // E.g. 21:05:07.250 gives "09:05:07.250 PM" under a "h:mm:ss tt" culture and
            // "21:05:07.250" under any other culture.
            return time.ToString(CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern == "h:mm:ss tt" ? "hh:mm:ss.fff tt" : "HH:mm:ss.fff");
        }

        public static String ToLongTimeWithZero(this DateTime time)
        {
            return time.ToString(CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern == "h:mm:ss tt" ? "hh:mm:ss tt" : "HH:mm:ss");
        }

        public static String ToShortTimeWithZero(this DateTime time)
        {
            return time.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern == "h:mm tt" ? "hh:mm tt" : "HH:mm");
        }

        ///<returns>yyyy-MM-ddTHH:mm:ss.fff</returns>
        public static String ToNetworkDateAndTime(this DateTime time)
        {
            return time.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        public static string ToNetworkDateAndTime(this DateTime time, bool isUTC)
        {
            // With isUTC the value is converted to universal time and a Z suffix is added;
            // otherwise it is written as is, with no zone marker.
            if (isUTC)
                return time.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
            return time.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture);
        }
        public static Boolean TryParseFromNetworkDateAndTime(String timeString, out DateTime result)
        {
            // Parses with the invariant culture, so strings made by ToNetworkDateAndTime parse the
            // same whatever the UI culture.
            if (DateTime.TryParse(timeString, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return true;
            result = DateTime.MinValue;
            return false;
        }
    }
}
