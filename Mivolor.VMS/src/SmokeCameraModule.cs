/*
 * Configuration of the server-side smoke detection module, which is not indexable. New instances
 * default to sensitivity 50, a 1000 ms averaging period and AutoAlarm on after 300 seconds.
 * Sensitivity is bounded to 1–100 and the period to 100–60000 ms by the setters, which the copy
 * constructor also uses after copying base state. Equals adds both values to base.Equals, and
 * GetHashCode relies only on the fixed module ID. A deserialized zero, impossible through the
 * setters, is replaced with the matching default.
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
    public class SmokeCameraModule : CameraModule
    {
        public static readonly Guid ModuleID = new Guid("{CAD85E4C-F3A0-4FA0-B173-D43BC6E7BBBF}");
        public static String ModuleName { get { return Resources.SmokeCameraModule_ModuleName; } }
        public override Guid ID { get { return ModuleID; } }
        public override Boolean IsServerAnalytics { get { return true; } }
        public override Boolean IsIndexable { get { return false; } }

        private const Int32 DEFAULT_AUTO_ALARM_SECONDS = 300;
        private const Int32 DEFAULT_SENS = 50;
        private const Int32 DEFAULT_AVG_PERIOD = 1000;
        private Int32 _sensitivity = DEFAULT_SENS;

        public Int32 Sensitivity
        {
            get { return _sensitivity; }
            // With bounds 1 to 100, a stored 0 can only come from a stream that lacked the field.
            set { _sensitivity = value.LimitToRange(1, 100); }
        }

        private Int32 _avgPeriodMs = DEFAULT_AVG_PERIOD;

        public Int32 AvgPeriodMs
        {
            get { return _avgPeriodMs; }
            // Values are held between 100 ms and one minute; e.g. 90000 becomes 60000.
            set { _avgPeriodMs = value.LimitToRange(100, 60 * 1000); }
        }


        public SmokeCameraModule()
        {
            AutoAlarm = true;
            AutoAlarmSeconds = DEFAULT_AUTO_ALARM_SECONDS;
        }

        public SmokeCameraModule(SmokeCameraModule config): base(config)
        {
            Sensitivity = config.Sensitivity;
            AvgPeriodMs = config.AvgPeriodMs;
        }


        public override Object Clone()
        {
            return new SmokeCameraModule(this);
        }

        public override Boolean Equals(Object obj)
        {
            var module = obj as SmokeCameraModule;
            return module != null && base.Equals(module) && Sensitivity == module.Sensitivity && AvgPeriodMs == module.AvgPeriodMs;
        }

        public override Int32 GetHashCode()
        {
            return ID.GetHashCode();
        }

        /// <summary>
        /// Events raised by this module are tagged as Smoke.
        /// </summary>
        public override CameraEventType? GetEventType()
        {
            return CameraEventType.Smoke;
        }

        public override String GetModuleName()
        {
            return ModuleName;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "De/serialization")]
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Initializers are skipped during deserialization, so absent fields arrive as 0 and
            // are set back to the defaults here.
            if (_sensitivity == 0)
                _sensitivity = DEFAULT_SENS;
            if (_avgPeriodMs == 0)
                _avgPeriodMs = DEFAULT_AVG_PERIOD;
        }
    }
}
