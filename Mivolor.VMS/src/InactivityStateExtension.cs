/*
 * Converts InactivityState values to and from localized display strings.
 */
using System;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    public static class InactivityStateExtension
    {
        /// <summary>
        /// Every value other than Active maps to the Inactive text.
        /// </summary>
        public static string ToUserString(this InactivityState state)
        {
            if (state == InactivityState.Active)
            {
                return Resources.InactivityState_Active;
            }
            return Resources.InactivityState_Inactive;
        }

        /// <summary>
        /// Only a case-insensitive match with the Active text yields Active; any other input,
        /// including null, gives Inactive.
        /// </summary>
        public static InactivityState FromUserString(string userString)
        {
            if (String.Compare(Resources.InactivityState_Active, userString, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                return InactivityState.Active;
            }
            return InactivityState.Inactive;
        }
    }
}
