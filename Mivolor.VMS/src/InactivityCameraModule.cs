/*
 * Holds the serializable settings of a server-side inactivity analytics module: an inactivity time
 * and a list of zones. The default constructor turns on the inherited auto alarm with a 0-second
 * timeout. The copy constructor passes the time through its setter and clones the zones. Equals
 * compares the base settings, the time and the zones, and the hash comes from the fixed module ID.
 * The module reports Inactivity events at Notification level, and after deserialization a missing
 * zone list becomes an empty one.
 */
using System;
using System.Runtime.Serialization;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    [Serializable]
    public class InactivityCameraModule : CameraModule
    {
        public static readonly Guid ModuleID = new Guid("{1D33C9EA-B061-4CCF-BA51-BA3EB22304D5}");
        public static readonly Version MinimumVersion = new Version(1, 9, 8, 637);

        /// <summary>
        /// The auto alarm timeout that the default constructor applies.
        /// </summary>
        private const int DEFAULT_AUTO_ALARM_SECONDS = 0;

        public static string ModuleName
        {
            get
            {
                return Resources.InactivityCameraModule_ModuleName;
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
                return false;
            }
        }

        public int InactivitySeconds
        {
            get
            {
                return _inactivitySeconds;
            }
            set
            {
                // Minimum of 10 seconds; for example, 5 becomes 10.
                _inactivitySeconds = value > 10 ? value : 10;
            }
        }

        public System.Collections.Generic.List<InactivityZone> Zones
        {
            get
            {
                return _zones;
            }
            set
            {
                // Null becomes an empty list, so Equals and the copy constructor never read a null
                // zone list.
                _zones = value ?? new System.Collections.Generic.List<InactivityZone>();
            }
        }

        /// <summary>
        /// A default of 300 seconds, which is above the setter's minimum of 10, so it needs no
        /// clamping.
        /// </summary>
        private const int DefaultInterval = 300;
        private int _inactivitySeconds = DefaultInterval;
        private System.Collections.Generic.List<InactivityZone> _zones = new System.Collections.Generic.List<InactivityZone>();

        public InactivityCameraModule()
        {
            // AutoAlarm and AutoAlarmSeconds are inherited settings; only this constructor sets
            // them here.
            AutoAlarm = true;
            // Auto alarm is on, with a timeout of 0 seconds.
            AutoAlarmSeconds = DEFAULT_AUTO_ALARM_SECONDS;
        }

        public InactivityCameraModule(InactivityCameraModule config) : base(config)
        {
            // A source value is already at least 10, so the setter keeps it unchanged.
            InactivitySeconds = config.InactivitySeconds;
            // Zones are cloned deeply so that the copy does not share them.
            Zones = config.Zones.CloneAllItems();
        }

        public override object Clone()
        {
            return new InactivityCameraModule(this);
        }

        public override bool Equals(object obj)
        {
            // "as" gives null for null or for another type, so Equals returns false instead of
            // throwing.
            InactivityCameraModule icm = obj as InactivityCameraModule;

            return icm != null
                && base.Equals(icm)
                && InactivitySeconds == icm.InactivitySeconds
                && Zones.AreItemsEqual(icm.Zones);
        }

        /// <summary>
        /// The hash comes from the fixed module ID, which every instance shares.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override CameraEventType? GetEventType()
        {
            // Ties this module to the Inactivity event type, where the ActiveDome module returns
            // null.
            return CameraEventType.Inactivity;
        }

        /// <summary>
        /// Every inactivity event is a notification, whatever its content.
        /// </summary>
        public override CameraAlarmLevel GetAlarmLevel(CameraEventInfo info)
        {
            return CameraAlarmLevel.Notification;
        }

        public override string GetModuleName()
        {
            return ModuleName;
        }

        /// <summary>
        /// Restores an empty zone list when the serialized data holds none.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (_zones == null)
            {
                _zones = new System.Collections.Generic.List<InactivityZone>();
            }
        }
    }
}
