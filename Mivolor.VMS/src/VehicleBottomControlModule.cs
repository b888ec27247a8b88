/*
 * Gives the vehicle bottom control module only an ID and a localized name; as a static class it
 * holds no settings.
 */
using System;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    public static class VehicleBottomControlModule
    {
        public static string ModuleName
        {
            get { return Resources.VehicleBottomControlModule_ModuleName; }
        }

        public static readonly Guid ModuleID = new Guid ("{3AE4482C-0098-41ED-B059-6F82C39A50AF}");

    }
}
