/*
 * Extension and helper methods that map several enums to and from localised user-interface
 * strings, place security roles into groups, and turn report periods into date ranges. Each
 * FromUserString walks Enum.GetValues and returns the first member that matches. When none matches
 * it falls back to a fixed member, so unknown or null input does not throw. The matching rule
 * differs by type: HTTP methods and encodings compare enum names ignoring case, time units ignore
 * case ordinally, rotations ignore case under the current culture, and report periods need an
 * exact match.
 */
#region Using Directives

using System;
using System.Linq;

#endregion

namespace Mivolor.VMS
{
    // Класс с расширениями для типа PtzAdvancedOperation
    public static class PtzAdvancedOperationExtension
    {
        // Проверка, что операция - с пресетом
        public static bool IsPresetOperation(this PtzAdvancedOperation operation)
        {
            // Returns true for the three preset members only; every other operation, including
            // other PTZ operations, returns false.
            return operation.In(PtzAdvancedOperation.CallPreset, PtzAdvancedOperation.ClearPreset,
                PtzAdvancedOperation.SetPreset);
        }

        // Проверка, что операция - операция фокуса
        public static bool IsFocusOperation(this PtzAdvancedOperation operation)
        {
            return operation.In(PtzAdvancedOperation.FocusIn, PtzAdvancedOperation.FocusOut,
                PtzAdvancedOperation.FocusAuto);
        }

        // Проверка, что операция - операция диафрагмы
        public static bool IsIrisOperation(this PtzAdvancedOperation operation)
        {
            return operation.In(PtzAdvancedOperation.IrisIn, PtzAdvancedOperation.IrisOut,
                PtzAdvancedOperation.IrisAuto);
        }
    }

    // Класс с расширениями для типа HttpMethod
    public static class HttpMethodExtension
    {
        // Преобразование к строке пользовательского интерфейса
        public static string ToUserString(this HttpMethod type)
        {
            // The user string is just the enum member name, which is exactly what FromUserString
            // compares against.
            return type.ToString();
        }

        // Преобразование из строки пользовательского интерфейса
        public static HttpMethod FromUserString(string userString)
        {
            // "post", "POST" and "Post" all match HttpMethod.Post. A null or unmatched string
            // falls through to Get.
            foreach (HttpMethod value in Enum.GetValues(typeof(HttpMethod)))
            {
                if (String.Compare(value.ToString(), userString,
                    StringComparison.CurrentCultureIgnoreCase) == 0)
                    return value;
            }
            return HttpMethod.Get;
        }
    }

    // Класс с расширениями для типа HttpEncodingType
    public static class HttpEncodingTypeExtension
    {
        // Преобразование в кодировку
        public static System.Text.Encoding ToEncoding(this HttpEncodingType encodingType)
        {
            // Any value other than UTF8 and ASCII, including Default, maps to Encoding.Default,
            // the system's default encoding.
            if (encodingType == HttpEncodingType.UTF8)
                return System.Text.Encoding.UTF8;
            if (encodingType == HttpEncodingType.ASCII)
                return System.Text.Encoding.ASCII;
            return System.Text.Encoding.Default;
        }

        // Преобразование к строке пользовательского интерфейса
        public static string ToUserString(this HttpEncodingType type)
        {
            // Only Default gets a localised resource string; every other member shows its enum
            // name.
            return type == HttpEncodingType.Default ?
                Properties.Resources.HttpEncodingType_Default :
                type.ToString();
        }

        // Преобразование из строки пользовательского интерфейса
        public static HttpEncodingType FromUserString(string userString)
        {
            // Compares against enum member names ignoring case. Unmatched input returns
            // default(HttpEncodingType), the enum's zero value.
            foreach (HttpEncodingType value in Enum.GetValues(typeof(HttpEncodingType)))
            {
                if (String.Compare(value.ToString(), userString,
                    StringComparison.CurrentCultureIgnoreCase) == 0)
                    return value;
            }
            return default(HttpEncodingType);
        }
    }

    // Класс с расширениями для типа TimeUnit
    public static class TimeUnitExtension
    {
        // Преобразование в понятную пользователю строку
        public static string ToUserString(this TimeUnit type)
        {
            switch (type)
            {
                case TimeUnit.Minute: return Properties.Resources.TimeUnit_Minute;
                case TimeUnit.Hour: return Properties.Resources.TimeUnit_Hour;
                case TimeUnit.Day: return Properties.Resources.TimeUnit_Day;
                case TimeUnit.Week: return Properties.Resources.TimeUnit_Week;
                // Any value not listed above, not only Month, shows the Month string.
                default: return Properties.Resources.TimeUnit_Month;
            }
        }

        // Преобразование из понятной пользователю строки
        public static TimeUnit FromUserString(string userString)
        {
            // Matches against the localised text, ignoring case ordinally; the first member whose
            // text matches wins, and unmatched input gives Minute.
            foreach (TimeUnit value in Enum.GetValues(typeof(TimeUnit)))
            {
                if (ToUserString(value).Equals(userString, StringComparison.OrdinalIgnoreCase))
                    return value;
            }
            return TimeUnit.Minute;
        }
    }

    // Класс с расширениями для типа SecurityRoleGroup
    public static class SecurityRoleGroupExtension
    {
        // Преобразование в понятную пользователю строку
        public static string ToUserString(this SecurityRoleGroup group)
        {
            switch (group)
            {
                case SecurityRoleGroup.None: return Properties.Resources.SecurityRoleGroup_None;
                case SecurityRoleGroup.General: return Properties.Resources.SecurityRoleGroup_General;
                case SecurityRoleGroup.Archive: return Properties.Resources.SecurityRoleGroup_Archive;
                case SecurityRoleGroup.Modes: return Properties.Resources.SecurityRoleGroup_Modes;
                case SecurityRoleGroup.Web: return Properties.Resources.SecurityRoleGroup_Web;
                case SecurityRoleGroup.Modules: return Properties.Resources.SecurityRoleGroup_Modules;
                case SecurityRoleGroup.Extended: return Properties.Resources.SecurityRoleGroup_Extended;
                // A group not listed shows a question mark instead of a resource string.
                default: return "?";
            }
        }

        // Получение группы для указанной роли
        public static SecurityRoleGroup GetGroupForRole(SecurityRole role)
        {
            // The checks run in order and the first list containing the role decides its group; a
            // role found in none of the lists gets None.
            if (role.In(SecurityRole.ViewModification, SecurityRole.UserActionExecution,
                SecurityRole.ScreenshotExport, SecurityRole.SendAudio))
                return SecurityRoleGroup.General;
            if (role.In(SecurityRole.ArchiveToolUsage, SecurityRole.ArchiveExport,
                SecurityRole.RecordControl, SecurityRole.SynchronousArchive))
                return SecurityRoleGroup.Archive;
            if (role.In(SecurityRole.HttpServerUsage, SecurityRole.WebArchiveExport))
                return SecurityRoleGroup.Web;
            if (role.In(SecurityRole.LPREdit, SecurityRole.FREdit, SecurityRole.WNREdit,
                SecurityRole.Counter, SecurityRole.Queue, SecurityRole.PosManager,
                SecurityRole.LPR, SecurityRole.FR, SecurityRole.Heatmap,
                SecurityRole.Dashboards))
                return SecurityRoleGroup.Modules;
            if (role.In(SecurityRole.AlarmJournal,  SecurityRole.AlarmMonitor,
                SecurityRole.ArchiveSearch, SecurityRole.InteractiveMaps))
                return SecurityRoleGroup.Modes;
            if (role.In(SecurityRole.InteractiveMapsEdit))
                return SecurityRoleGroup.Extended;
            return SecurityRoleGroup.None;
        }
        
        // Проверка, что группа доступна в стандартной поставке
        public static bool IsAvailableInStandard(this SecurityRoleGroup role)
        {
            // Every group except Modules counts as available, so None, General, Archive, Modes,
            // Web and Extended all return true.
            return role.NotIn(SecurityRoleGroup.Modules);
        }

    }

    // Класс с расширениями для типа ReportExportPeriod
    public static class ReportExportPeriodExtension
    {
        // Преобразование в понятную пользователю строку
        public static string ToUserString(this ReportExportPeriod type)
        {
            switch (type)
            {
                case ReportExportPeriod.Today: return Properties.Resources.ReportExportPeriod_Today;
                case ReportExportPeriod.Yesterday: return Properties.Resources.ReportExportPeriod_Yesterday;
                case ReportExportPeriod.Hour: return Properties.Resources.ReportExportPeriod_Hour;
                case ReportExportPeriod.PreviousWeek: return Properties.Resources.ReportExportPeriod_PreviousWeek;
                case ReportExportPeriod.PreviousMonth: return Properties.Resources.ReportExportPeriod_PreviousMonth;
                // Values outside the five listed show the shared Unknown resource string.
                default: return Properties.Resources.EnumExtensions_shared_Unknown;
            }
        }

        // Преобразование из понятной пользователю строки
        public static ReportExportPeriod FromUserString(string userString)
        {
            foreach (ReportExportPeriod value in Enum.GetValues(typeof(ReportExportPeriod)))
            {
                // An exact, case-sensitive comparison of localised strings; unmatched input
                // returns Today.
                if (ToUserString(value) == userString)
                    return value;
            }
            return ReportExportPeriod.Today;
        }

        // Получение периода времени для формирования отчета
        public static Tuple<DateTime, DateTime> ToTimePeriod(this ReportExportPeriod type)
        {
            DateTime from;
            DateTime to;
            switch (type)
            {
                case ReportExportPeriod.Today:
                    {
                        // The range runs from local midnight to one millisecond before the next
                        // midnight, 00:00:00.000 to 23:59:59.999.
                        from = DateTime.Today;
                        to = from.AddDays(1).AddMilliseconds(-1);
                        break;
                    }
                case ReportExportPeriod.Yesterday:
                    {
                        from = DateTime.Today.AddDays(-1);
                        to = from.AddDays(1).AddMilliseconds(-1);
                        break;
                    }
                case ReportExportPeriod.Hour:
                    {
                        // A rolling one-hour window ending at the current local time, not aligned
                        // to the clock hour.
                        from = DateTime.Now.AddHours(-1);
                        to = DateTime.Now;
                        break;
                    }
                case ReportExportPeriod.PreviousWeek:
                    {
                        var now = DateTime.Today;
                        // Monday counts as day 1 and Sunday as day 7. On a Wednesday dayNumber is
                        // 3 and weekStart is two days back, the current Monday. On a Sunday it is
                        // 7 and weekStart is six days back, so Sunday stays in the week that began
                        // on Monday.
                        int dayNumber = now.DayOfWeek == DayOfWeek.Sunday ?
                            7 : (int)now.DayOfWeek;
                        DateTime weekStart = now.AddDays(1 - dayNumber);
                        // The range covers the whole previous Monday-to-Sunday week and ends one
                        // millisecond before the current week's Monday midnight.
                        from = weekStart.AddDays(-7);
                        to = from.AddDays(7).AddMilliseconds(-1);
                        break;
                    }
                default:
                    {
                        // Every value other than the four above, including PreviousMonth, lands
                        // here and yields the previous calendar month. On the 15th, dayNumber is
                        // 15 and monthStart is the 1st of the current month. From is then the 1st
                        // of the previous month, and to is one millisecond before monthStart, the
                        // last moment of the previous month whatever its length.
                        var now = DateTime.Today;
                        int dayNumber = now.Day;
                        DateTime monthStart = now.AddDays(-dayNumber + 1);
                        from = monthStart.AddMonths(-1);
                        to = monthStart.AddMilliseconds(-1);
                        break;
                    }
            }
            return new Tuple<DateTime, DateTime>(from, to);
        }
    }

    // Класс с расширениями для типа ImageRotation
    public static class ImageRotationExtension
    {
        // Преобразование в понятную пользователю строку
        public static string ToUserString(this ImageRotation rotation)
        {
            switch (rotation)
            {
                case ImageRotation.Degree90: return Properties.Resources.ImageRotation_Degree90;
                case ImageRotation.Degree180: return Properties.Resources.ImageRotation_Degree180;
                case ImageRotation.Degree270: return Properties.Resources.ImageRotation_Degree270;
                // Every value not listed, including None, shows the None string.
                default: return Properties.Resources.ImageRotation_None;
            }
        }

        // Преобразование из понятной пользователю строки
        public static ImageRotation FromUserString(string userString)
        {
            foreach (ImageRotation value in Enum.GetValues(typeof(ImageRotation)))
            {
                // Compares localised strings ignoring case under the current culture; unmatched
                // input gives None.
                if (String.Compare(ToUserString(value), userString,
                    StringComparison.CurrentCultureIgnoreCase) == 0)
                    return value;
            }
            return ImageRotation.None;
        }
    }
}
