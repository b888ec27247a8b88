namespace Mivolor.VMS
{
    public static class RelayDeviceTypeExtension
    {
        public static string ToUserString(this RelayDeviceType type)
        {
            switch (type)
            {
                // Names come from localized resources, so they follow the UI culture.
                case RelayDeviceType.USK04:        return Properties.Resources.RelayDeviceType_USK04;
                case RelayDeviceType.USK04M:       return Properties.Resources.RelayDeviceType_USK04M;
                case RelayDeviceType.SpinparkSP703: return Properties.Resources.RelayDeviceType_SpinparkSP703;
            }

            // Shown for any value without a display name.
            return "?";
        }

        /// <summary>
        /// Any text that matches neither USK04 name, including null, maps to SpinparkSP703.
        /// </summary>
        public static RelayDeviceType FromUserString(string userString)
        {
            if (userString == Properties.Resources.RelayDeviceType_USK04)
                return RelayDeviceType.USK04;

            if (userString == Properties.Resources.RelayDeviceType_USK04M)
                return RelayDeviceType.USK04M;

            return RelayDeviceType.SpinparkSP703;
        }

        public static bool IsAuthNeeded(this RelayDeviceType type)
        {
            return type == RelayDeviceType.SpinparkSP703;
        }

        public static bool SupportsInput(this RelayDeviceType type)
        {
            return type.In(RelayDeviceType.USK04M, RelayDeviceType.SpinparkSP703);
        }
    }
}
