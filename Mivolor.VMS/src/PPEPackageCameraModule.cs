/*
 * Describes the server-side package analytics module: its fixed identifier, minimum version,
 * localized name, the PPEPackageEvent event type, and a default configuration with one polygon
 * zone.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class PPEPackageCameraModule : PPEBaseCameraModule
    {
        public static readonly Guid ModuleID = new Guid("{4162B2A6-0514-4C38-97F2-D19E3D317CA6}");

        public static readonly Version MinimumVersion = new Version(2, 2, 0, 120);

        public static string ModuleName
        {
            get
            {
                return Properties.Resources.PPEPackageCameraModule_ModuleName;
            }
        }

        public override Guid ID
        {
            get
            {
                return ModuleID;
            }
        }

        public override bool IsServerAnalytics
        {
            get
            {
                return true;
            }
        }

        public override bool IsIndexable
        {
            get
            {
                return true;
            }
        }

        public PPEPackageCameraModule()
            : base()
        {
            // Sets AutoAlarmSeconds to 0. It then replaces whatever zones the base constructor
            // created with a single PPEPackageControlZone, so the package-specific zone settings
            // exist from the start.
            AutoAlarmSeconds = 0;

            Zones.Clear();
            Zones.Add(new PPEPackageControlZone {Index = 1, Points = PPEControlZone.GetDefaultPolygonPoints()});
        }

        public PPEPackageCameraModule(PPEPackageCameraModule config)
            : base(config)
        {
        }


        public override object Clone()
        {
            return new PPEPackageCameraModule(this);
        }

        /// <summary>
        /// Only another PPEPackageCameraModule, or a subclass, can be equal; base.Equals then
        /// compares the shared settings.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as PPEPackageCameraModule;

            return (other != null) && base.Equals(other);
        }

        /// <summary>
        /// Every instance hashes to the module ID, which stays consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }


        public override CameraEventType? GetEventType()
        {
            return CameraEventType.PPEPackageEvent;
        }

        public override string GetModuleName()
        {
            return ModuleName;
        }
    }
}
