/*
 * Converts each alarm level to a localized resource string for display and converts such a string
 * back into a level by checking it against the display string of every level.
 */
using System;

namespace Mivolor.VMS
{
    public enum CameraAlarmLevel
    {
        Notification,
        Alarm,
        Error
    }

    public static class CameraAlarmLevelExtension
    {
        public static string ToUserString(this CameraAlarmLevel level)
        {
            switch (level)
            {
                case CameraAlarmLevel.Notification:
                    return Mivolor.VMS.Properties.Resources.CameraAlarmLevel_Information;

                case CameraAlarmLevel.Alarm:
                    return Mivolor.VMS.Properties.Resources.CameraAlarmLevel_Alarm;

                case CameraAlarmLevel.Error:
                    return Mivolor.VMS.Properties.Resources.CameraAlarmLevel_Error;

                // Any value outside the three declared members, such as a level cast from the
                // integer 7, shows the shared "unknown" string.
                default:
                    return Mivolor.VMS.Properties.Resources.EnumExtensions_shared_Unknown;
            }
        }

        public static CameraAlarmLevel FromUserString(string userString)
        {
            // Levels are checked in declaration order, so if two resource strings were equal, the
            // earlier level would win.
            foreach (var level in Enum.GetValues( typeof(CameraAlarmLevel) ))
            {
                // The comparison uses the current culture and ignores case, so "alarm" and "ALARM"
                // both match the Alarm text.
                if ( string.Compare(ToUserString((CameraAlarmLevel)level), userString, StringComparison.CurrentCultureIgnoreCase) == 0 )
                {
                    return (CameraAlarmLevel)level;
                }
            }

            // Text that matches no level, including null or the "unknown" string, comes back as
            // Notification.
            return CameraAlarmLevel.Notification;
        }
    }
}
