/*
 * Configuration of the server-side sabotage detection module, which is not indexable. Its
 * sensitivity is bounded to 1–100 and its averaging period in milliseconds to 100–60000. New
 * instances default to sensitivity 60, a 2000 ms period and AutoAlarm on after 300 seconds. The
 * copy constructor copies base state and both values through the bounding setters, Equals compares
 * them on top of base.Equals, and GetHashCode uses only the fixed module ID. After deserialization
 * a zero field, which lies outside both ranges, counts as missing and is reset to its default.
 */
#region

using System;
using Mivolor.VMS.Properties;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace Mivolor.VMS
{
    [Serializable]
    public class SabotageCameraModule: CameraModule
    {
        public static readonly Guid ModuleID = new Guid("{E54587FF-9C51-413F-9A29-F4417F18403A}");
        public static String ModuleName { get { return Resources.SabotageCameraModule_ModuleName; } }
        public override Guid ID { get { return ModuleID; } }
        public override Boolean IsServerAnalytics { get { return true; } }
        public override Boolean IsIndexable { get { return false; } }

        private const Int32 DEFAULT_AUTO_ALARM_SECONDS = 300;
        private const Int32 DEFAULT_SENS = 60;
        private const Int32 DEFAULT_AVG_PERIOD = 2000;
        private Int32 _sensitivity = DEFAULT_SENS;

        public Int32 Sensitivity
        {
            get { return _sensitivity; }
            // Bounds are 1 to 100, so 0 can never come from this setter.
            set { _sensitivity = value.LimitToRange(1, 100); }
        }

        private Int32 _avgPeriodMs = DEFAULT_AVG_PERIOD;

        public Int32 AvgPeriodMs
        {
            get { return _avgPeriodMs; }
            // The upper bound 60 * 1000 is 60000 ms, one minute; e.g. 50 becomes 100.
            set { _avgPeriodMs = value.LimitToRange(100, 60 * 1000); }
        }


        public SabotageCameraModule()
        {
            AutoAlarm = true;
            AutoAlarmSeconds = DEFAULT_AUTO_ALARM_SECONDS;
        }

        public SabotageCameraModule(SabotageCameraModule config): base(config)
        {
            Sensitivity = config.Sensitivity;
            AvgPeriodMs = config.AvgPeriodMs;
        }


        public override Object Clone()
        {
            return new SabotageCameraModule(this);
        }

        public override Boolean Equals(Object obj)
        {
            var module = obj as SabotageCameraModule;
            return module != null && base.Equals(module) && Sensitivity == module.Sensitivity && AvgPeriodMs == module.AvgPeriodMs;
        }

        public override Int32 GetHashCode()
        {
            return ID.GetHashCode();
        }

        /// <summary>
        /// Events raised by this module are tagged as Sabotage.
        /// </summary>
        public override CameraEventType? GetEventType()
        {
            return CameraEventType.Sabotage;
        }

        public override String GetModuleName()
        {
            return ModuleName;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "De/serialization")]
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // The fields are written directly, skipping the setters, since the defaults already
            // lie inside the allowed ranges.
            if (_sensitivity == 0)
                _sensitivity = DEFAULT_SENS;
            if (_avgPeriodMs == 0)
                _avgPeriodMs = DEFAULT_AVG_PERIOD;
        }
    }
}
