/*
 * Maps intercom device types to display text; only BasIP has a resource string, and parsing always
 * yields BasIP.
 */
using System;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    public static class IntercomDeviceTypeExtension
    {
        public static String ToUserString(this IntercomDeviceType type)
        {
            switch (type)
            {
                case IntercomDeviceType.BasIP:
                    return (Resources.IntercomDeviceType_BasIP);

                default:
                    // Any value other than BasIP, such as an integer cast to the enum, shows as a
                    // question mark.
                    return "?";
            }
        }


        public static IntercomDeviceType FromUserString(String userString)
        {
            // The input is ignored, so every string, null included, maps to BasIP.
            return IntercomDeviceType.BasIP;
        }

    }
}
