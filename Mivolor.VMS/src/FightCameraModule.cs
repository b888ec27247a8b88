using System;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
    /// <summary>
    /// Server-side fight detection for a camera. Auto alarm is on by default, with a delay of 300
    /// s.
    /// </summary>
    [Serializable]
    public class FightCameraModule : CameraModule
    {
        const Int32 DEFAULT_AUTO_ALARM_SECONDS = 5 * 60;
        const Int32 DEFAULT_SENS = 85;
        const Int32 DEFAULT_AVG_PERIOD = 2000;

        /// <summary>
        /// Fixed module identity; every instance reports it as ID.
        /// </summary>
        public static readonly Guid ModuleID = new Guid("{B0728B7F-AD95-4608-9812-BE7C503382C3}");

        public static readonly Version MinimumVersion = new Version(1, 9, 13, 878);

        public static string ModuleName => Properties.Resources.FightCameraModule_ModuleName;
        public override Guid ID              => ModuleID;
        public override bool IsServerAnalytics => true;
        public override bool IsIndexable => false;

        private int _sensitivity = DEFAULT_SENS;
        private Int32 _avgPeriodMs = DEFAULT_AVG_PERIOD;

        public int Sensitivity
        {
            get { return _sensitivity; }
            // Out-of-range values are clamped to 1..100; 0 becomes 1.
            set { _sensitivity = value.LimitToRange(1, 100); }
        }

        public Int32 AvgPeriodMs
        {
            get
            {
                return _avgPeriodMs;
            }
            set
            {
                // Clamped to 100 ms..60 s, so 50 becomes 100.
                _avgPeriodMs = value.LimitToRange(100, 60 * 1000);
            }
        }

        public FightCameraModule() : base()
        {
            AutoAlarm = true;
            AutoAlarmSeconds = DEFAULT_AUTO_ALARM_SECONDS;
        }

        /// <summary>
        /// Values pass through the setters, so they are clamped again.
        /// </summary>
        public FightCameraModule(FightCameraModule config) : base(config)
        {
            Sensitivity = config.Sensitivity;
            AvgPeriodMs = config.AvgPeriodMs;
        }

        public override object Clone()
        {
            return new FightCameraModule(this);
        }

        public override bool Equals(object obj)
        {
            FightCameraModule other = obj as FightCameraModule;

            return other != null && base.Equals(other) && Sensitivity == other.Sensitivity && AvgPeriodMs == other.AvgPeriodMs;
        }

        public override int GetHashCode()
        {
            // Every instance shares ModuleID, so all hashes are equal and Equals tells them apart.
            return ID.GetHashCode();
        }

        public override CameraEventType? GetEventType()
        {
            return CameraEventType.Fight;
        }

        public override string GetModuleName()
        {
            return ModuleName;
        }

        /// <summary>
        /// Zero here means the field was missing from the stream, because the setters never allow
        /// 0. It is reset to the default instead of being left at zero.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (_sensitivity == 0)
                _sensitivity = DEFAULT_SENS;

            if (_avgPeriodMs == 0)
                _avgPeriodMs = DEFAULT_AVG_PERIOD;
        }
    }
}
