/*
 * Describes the server-side people-action analytics module: its two fixed GUIDs, minimum version,
 * localized name, the PPEPeopleActionEvent event type, and two switches, DetectSOS and
 * DetectFalls. Both switches default to true, are copied by the copy constructor and take part in
 * Equals. GetAlarmLevel grades each event as an alarm or a notification.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class PPEPeopleActionCameraModule : PPEBaseCameraModule
    {
        public static readonly Guid ModuleID = new Guid("{8BFA0F03-8E83-4B71-8C7C-4D1CE7771EE9}");
        public static readonly Guid FallSubModuleID = new Guid("{254CAB0D-D9FB-45A6-934D-1DBD1B714A16}");

        public static readonly Version MinimumVersion = new Version(2, 2, 6, 159);

        public static string ModuleName
        {
            get
            {
                return Properties.Resources.PPEPeopleActionCameraModule_ModuleName;
            }
        }

        public bool DetectSOS { get; set; }

        public bool DetectFalls { get; set; }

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

        public PPEPeopleActionCameraModule()
            : base()
        {
            DetectSOS = true;
            DetectFalls = true;
        }

        public PPEPeopleActionCameraModule(PPEPeopleActionCameraModule config)
            : base(config)
        {
            DetectSOS = config.DetectSOS;
            DetectFalls = config.DetectFalls;
        }


        public override object Clone()
        {
            return new PPEPeopleActionCameraModule(this);
        }

        /// <summary>
        /// Equality needs the same class or a subclass, equal base settings, and equal DetectSOS
        /// and DetectFalls.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as PPEPeopleActionCameraModule;

            return (other != null) && base.Equals(other) &&
                   (DetectSOS == other.DetectSOS) && (DetectFalls == other.DetectFalls);
        }

        /// <summary>
        /// Hashes by module ID only. The switch values do not affect the hash, which stays
        /// consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }


        public override CameraEventType? GetEventType()
        {
            return CameraEventType.PPEPeopleActionEvent;
        }

        public override string GetModuleName()
        {
            return ModuleName;
        }


        /// <summary>
        /// Only a PPEEventInfo whose EventType is PeopleActionResolved is a notification. Every
        /// other event is an alarm, including events that are not a PPEEventInfo.
        /// </summary>
        public override CameraAlarmLevel GetAlarmLevel(CameraEventInfo info)
        {
            var ppeEvent = info as PPEEventInfo;
            if (ppeEvent != null && ppeEvent.EventType == PPEEventType.PeopleActionResolved)
                return CameraAlarmLevel.Notification;
            return CameraAlarmLevel.Alarm;
        }
    }
}
