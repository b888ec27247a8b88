/*
 * Describes the server-side phone analytics module: its fixed identifier, minimum version,
 * localized name and the PPEPhoneEvent event type. Its defaults turn automatic alarms on, with
 * AutoAlarmSeconds at 0. GetAlarmLevel grades each event as an alarm or a notification.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class PPEPhoneCameraModule : PPEBaseCameraModule
    {
        public static readonly Guid ModuleID = new Guid("{68946003-5211-408D-92E3-F7033B700200}");

        public static readonly Version MinimumVersion = new Version(2, 2, 4, 153);

        public static string ModuleName
        {
            get
            {
                return Properties.Resources.PPEPhoneCameraModule_ModuleName;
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

        public PPEPhoneCameraModule()
            : base()
        {
            // Phone modules start with AutoAlarm on, unlike the counter module, which turns it
            // off.
            AutoAlarm = true;
            AutoAlarmSeconds = 0;
        }

        public PPEPhoneCameraModule(PPEPhoneCameraModule config)
            : base(config)
        {
        }


        public override object Clone()
        {
            return new PPEPhoneCameraModule(this);
        }

        /// <summary>
        /// Only a PPEPhoneCameraModule, or a subclass, with equal base settings is equal; this
        /// class has no extra fields to compare.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as PPEPhoneCameraModule;

            return (other != null) && base.Equals(other);
        }

        /// <summary>
        /// All instances hash to the module ID, which stays consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }


        public override CameraEventType? GetEventType()
        {
            return CameraEventType.PPEPhoneEvent;
        }

        public override string GetModuleName()
        {
            return ModuleName;
        }


        /// <summary>
        /// A PPEEventInfo of type PhoneLost is only a notification. All other events are alarms,
        /// including events that are not a PPEEventInfo.
        /// </summary>
        public override CameraAlarmLevel GetAlarmLevel(CameraEventInfo info)
        {
            var ppeEvent = info as PPEEventInfo;
            if (ppeEvent != null && ppeEvent.EventType == PPEEventType.PhoneLost)
                return CameraAlarmLevel.Notification;
            return CameraAlarmLevel.Alarm;
        }
    }
}
