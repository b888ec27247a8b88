/*
 * Converts the two analytics module operations to and from localized display text taken from the
 * resource strings, so the text shown to the user can be mapped back to an operation.
 */
using System;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    public enum AnalyticsModuleOperation
    {
        Suspend,
        Resume
    }

    public static class AnalyticsModuleOperationExtension
    {
        public static String ToUserString(this AnalyticsModuleOperation type)
        {
            switch (type)
            {
                case AnalyticsModuleOperation.Suspend: 
                    return (Resources.AnalyticsModuleOperation_Suspend);

                case AnalyticsModuleOperation.Resume: 
                    return (Resources.AnalyticsModuleOperation_Resume);
            }
            // Reached only for values outside the two named members, such as an integer cast to
            // the enum; these display as Resume.
            return (Resources.AnalyticsModuleOperation_Resume);
        }


        public static AnalyticsModuleOperation FromUserString(String userString)
        {
            // The string equality operator compares ordinally and case-sensitively, so any text
            // other than the exact Suspend resource string maps to Resume, including null, empty
            // or differently cased text.
            if (userString == Resources.AnalyticsModuleOperation_Suspend)
                return (AnalyticsModuleOperation.Suspend);
            else
                return (AnalyticsModuleOperation.Resume);
        }

    }
}
