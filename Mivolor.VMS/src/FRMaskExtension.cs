/*
 * Converts the mask detection state to and from localized display text.
 */
using System;

namespace Mivolor.VMS
{
    public enum FRMask
    {
        Unknown,
        Detected,
        NotDetected
    }

    public static class FRMaskExtension
    {
        public static string ToUserString(this FRMask type)
        {
            switch (type)
            {
                case FRMask.Detected:
                    return Properties.Resources.FRMask_Detected;
                case FRMask.NotDetected:
                    return Properties.Resources.FRMask_NotDetected;
                // Unknown, and any value without its own case, map to the Unknown text.
                default:
                    return Properties.Resources.FRMask_Unknown;
            }
        }

        public static FRMask FromUserString(string userString)
        {
            // Matching is case-insensitive under the current culture and tries values in enum
            // order. Text that matches none of them yields Unknown.
            foreach (FRMask type in Enum.GetValues(typeof(FRMask)))
                if (String.Compare(type.ToUserString(), userString, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return type;
            return FRMask.Unknown;
        }
    }
}
