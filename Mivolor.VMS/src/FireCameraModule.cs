/*
 * Holds the settings of a server-side fire-detection analytics module for a camera: a sensitivity
 * and an averaging period, each passed through a range check in its setter, on top of the state
 * inherited from CameraModule. Clone goes through the copy constructor, which assigns both values
 * through those setters. Equals compares the inherited state plus these two values. After
 * deserialization, OnDeserialized swaps any zero left in either field for its default, because
 * zero lies below both setter ranges and so cannot come from a setter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
    [Serializable]
    public class FireCameraModule : CameraModule
    {
        public static readonly Guid ModuleID = new Guid("{BB6D120A-BC34-444C-8F15-D80AA090C559}");

        private const int DEFAULT_AUTO_ALARM_SECONDS = 300;

        private const int DEFAULT_SENS = 60;

        private const int DEFAULT_AVG_PERIOD = 1000;

        private int _sensitivity = DEFAULT_SENS;

        private int _avgPeriodMs = DEFAULT_AVG_PERIOD;

        public static string ModuleName
        {
            get { return Properties.Resources.FireCameraModule_ModuleName; }
        }

        public override Guid ID
        {
            get { return ModuleID; }
        }

        public override bool IsServerAnalytics
        {
            get { return true; }
        }

        public override bool IsIndexable
        {
            get { return false; }
        }

        public int Sensitivity
        {
            get { return _sensitivity; }

            // The bounds 1 and 100 go to LimitToRange; a 0 in this field is therefore treated by
            // OnDeserialized as unset.
            set { _sensitivity = value.LimitToRange(1, 100); }
        }

        public int AvgPeriodMs
        {
            get { return _avgPeriodMs; }

            // The averaging period is bounded to 100..60000 milliseconds, with 1000 as the
            // starting value.
            set { _avgPeriodMs = value.LimitToRange(100, 60000); }
        }

        [SuppressMessage("ReSharper", "UnusedMember.Local", Justification = "serialization")]
        public FireCameraModule()
        {
            // New instances start with auto alarm on and DEFAULT_AUTO_ALARM_SECONDS (300). The
            // copy constructor does not set these two itself.
            AutoAlarm = true;
            AutoAlarmSeconds = DEFAULT_AUTO_ALARM_SECONDS;
        }

        public FireCameraModule(FireCameraModule config) : base(config)
        {
            Sensitivity = config.Sensitivity;
            AvgPeriodMs = config.AvgPeriodMs;
        }

        public override object Clone()
        {
            return new FireCameraModule(this);
        }

        public override bool Equals(object obj)
        {
            var config = obj as FireCameraModule;
            return config != null &&
                   base.Equals(config) &&
                   Sensitivity == config.Sensitivity &&
                   AvgPeriodMs == config.AvgPeriodMs;
        }

        public override int GetHashCode()
        {
            // The hash depends only on the constant ModuleID, so every instance hashes alike. This
            // stays consistent with Equals, which only matches objects of this type.
            return ID.GetHashCode();
        }

        public override CameraEventType? GetEventType()
        {
            return CameraEventType.Fire;
        }

        public override string GetModuleName()
        {
            return ModuleName;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (_sensitivity == 0)
            {
                _sensitivity = DEFAULT_SENS;
            }
            if (_avgPeriodMs == 0)
            {
                _avgPeriodMs = DEFAULT_AVG_PERIOD;
            }
        }
    }
}
