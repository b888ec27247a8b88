/*
 * Describes the server-side counter analytics module: its fixed identifier, minimum version,
 * localized name and a default configuration with one line zone. It reports no event type, unlike
 * the package, phone and people-action modules here.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class PPECounterCameraModule : PPEBaseCameraModule
    {
        public static readonly Guid ModuleID = new Guid("{E4729924-31D9-4B5C-9711-064DF533E23A}");

        public static readonly Version MinimumVersion = new Version(2, 1, 5, 147);

        public static string ModuleName
        {
            get
            {
                return Properties.Resources.PPECounterCameraModule_ModuleName;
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

        public PPECounterCameraModule()
            : base()
        {
            AutoAlarm = false;
            // A new counter starts with automatic alarms off and a single zone, index 1, whose
            // points come from GetDefaultLinePoints.
            Zones = new List<PPEControlZone> { new PPEControlZone { Index = 1, Points = PPEControlZone.GetDefaultLinePoints() } };
        }

        public PPECounterCameraModule(PPECounterCameraModule config)
            : base(config)
        {
        }


        public override object Clone()
        {
            return new PPECounterCameraModule(this);
        }

        /// <summary>
        /// The as-cast rejects null and unrelated types before base.Equals compares the shared
        /// settings.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as PPECounterCameraModule;

            return (other != null) && base.Equals(other);
        }

        /// <summary>
        /// Hashes by module ID, so all instances share one hash; this stays consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }


        /// <summary>
        /// Returns null where the package, phone and people-action modules return their own event
        /// types.
        /// </summary>
        public override CameraEventType? GetEventType()
        {
            return null;
        }

        public override string GetModuleName()
        {
            return ModuleName;
        }
    }
}
