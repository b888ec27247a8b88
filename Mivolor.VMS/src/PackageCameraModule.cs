/*
 * Configuration of the server-side, indexable package analytics module: alarm time, sensitivity, a
 * list of processing area points, minimum and maximum object size, and an exclusion mask. Setters
 * bound their input: alarm time to at least 30 seconds, sensitivity and sizes through LimitToRange
 * with bounds 0 and 100, and a null point list to an empty one. A new module turns AutoAlarm on
 * with a 5-second delay. The copy constructor copies base state, reuses the bounding setters,
 * rebuilds the point list and clones the mask. After deserialization, zero alarm time, sensitivity
 * or maximum sizes and a missing point list are reset to defaults.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using Mivolor.VMS.Properties;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace Mivolor.VMS
{
    [Serializable]
    public class PackageCameraModule: CameraModule
    {
        public static readonly Guid ModuleID = new Guid("{F035D4E1-02E8-4393-B745-A76603649BC8}");

        public static String ModuleName { get { return Resources.PackageCameraModule_ModuleName; } }


        public override Guid ID { get { return ModuleID; } }
        public override Boolean IsServerAnalytics { get { return true; } }
        public override Boolean IsIndexable { get { return true; } }

        /// <summary>
        /// Delay given to AutoAlarmSeconds by the parameterless constructor only; copies take the
        /// base value.
        /// </summary>
        private const Int32 DEFAULT_AUTO_ALARM_SEC = 5;
        private const Int32 MIN_ALARM_TIME_SEC = 30;
        private const Int32 DEFAULT_ALARM_TIME_SEC = 90;
        private Double _alarmTimeSec = DEFAULT_ALARM_TIME_SEC;

        public Double AlarmTimeSec
        {
            get { return _alarmTimeSec; }
            // Values under the floor are raised to it, e.g. 10 becomes 30 while 120 is kept.
            set { _alarmTimeSec = value < MIN_ALARM_TIME_SEC ? MIN_ALARM_TIME_SEC : value; }
        }


        private const Int32 DEFAULT_SENS = 50;
        private Double _sensitivity = DEFAULT_SENS;

        public Double Sensitivity
        {
            get { return _sensitivity; }
            set { _sensitivity = value.LimitToRange(0, 100); }
        }

        private List<PointF> _processAreaPoints = new List<PointF>();

        public List<PointF> ProcessAreaPoints
        {
            get { return _processAreaPoints; }
            set { _processAreaPoints = value ?? new List<PointF>(); }
        }


        /// <summary>
        /// Starting minimum and maximum object sizes; every size setter bounds its value to 0
        /// through MAX_PERCENT_VALUE.
        /// </summary>
        private const Int32 DEFAULT_MIN_SIDE = 2;
        private const Int32 DEFAULT_MAX_SIDE = 60;
        private const Int32 MAX_PERCENT_VALUE = 100;
        private Single _minObjectWidth = DEFAULT_MIN_SIDE;

        public Single MinObjectWidth
        {
            get { return _minObjectWidth; }
            set { _minObjectWidth = value.LimitToRange(0, MAX_PERCENT_VALUE); }
        }

        private Single _minObjectHeight = DEFAULT_MIN_SIDE;

        public Single MinObjectHeight
        {
            get { return _minObjectHeight; }
            set { _minObjectHeight = value.LimitToRange(0, MAX_PERCENT_VALUE); }
        }

        private Single _maxObjectWidth = DEFAULT_MAX_SIDE;

        public Single MaxObjectWidth
        {
            get { return _maxObjectWidth; }
            set { _maxObjectWidth = value.LimitToRange(0, MAX_PERCENT_VALUE); }
        }

        private Single _maxObjectHeight = DEFAULT_MAX_SIDE;

        public Single MaxObjectHeight
        {
            get { return _maxObjectHeight; }
            set { _maxObjectHeight = value.LimitToRange(0, MAX_PERCENT_VALUE); }
        }

        /// <summary>
        /// Has no default; null means no mask, and both the copy constructor and Equals accept
        /// null.
        /// </summary>
        private CameraMotionMask _exclusionMask;

        public CameraMotionMask ExclusionMask
        {
            get { return _exclusionMask; }
            set { _exclusionMask = value; }
        }


        public PackageCameraModule()
        {
            AutoAlarm = true;
            AutoAlarmSeconds = DEFAULT_AUTO_ALARM_SEC;
        }

        public PackageCameraModule(PackageCameraModule config): base(config)
        {
            AlarmTimeSec = config.AlarmTimeSec;
            Sensitivity = config.Sensitivity;
            MinObjectWidth = config.MinObjectWidth;
            MinObjectHeight = config.MinObjectHeight;
            MaxObjectWidth = config.MaxObjectWidth;
            MaxObjectHeight = config.MaxObjectHeight;
            ProcessAreaPoints = config.ProcessAreaPoints.CreateItemsCopy();
            // The ?. keeps a null mask null instead of calling Clone on it.
            ExclusionMask = (CameraMotionMask)(config.ExclusionMask?.Clone());
        }


        public override Object Clone()
        {
            return new PackageCameraModule(this);
        }

        public override Boolean Equals(Object obj)
        {
            var module = obj as PackageCameraModule;
            // The static Equals used for the mask treats two nulls as equal and one null as
            // unequal, and otherwise calls the mask's own Equals.
            return module != null &&
                   base.Equals(module) &&
                   AlarmTimeSec == module.AlarmTimeSec && Sensitivity == module.Sensitivity && MinObjectWidth == module.MinObjectWidth && MinObjectHeight == module.MinObjectHeight && MaxObjectWidth == module.MaxObjectWidth &&
                   MaxObjectHeight == module.MaxObjectHeight && ProcessAreaPoints.AreItemsEqual(module.ProcessAreaPoints) && Equals(ExclusionMask, module.ExclusionMask);
        }

        public override Int32 GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override CameraEventType? GetEventType()
        {
            return CameraEventType.Package;
        }

        public override String GetModuleName()
        {
            return ModuleName;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "De/serialization")]
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Values missing from the stream read as 0 because initializers are skipped, so 0
            // stands for "missing" here. The fields are written directly, and minimum sizes are
            // left as read, so a missing minimum stays 0.
            if (AlarmTimeSec == 0)
                _alarmTimeSec = DEFAULT_ALARM_TIME_SEC;
            if (Sensitivity == 0)
                _sensitivity = DEFAULT_SENS;
            if (_maxObjectWidth == 0)
                _maxObjectWidth = DEFAULT_MAX_SIDE;
            if (_maxObjectHeight == 0)
                _maxObjectHeight = DEFAULT_MAX_SIDE;
            // The getter returns the raw field, so this check can see the null that the setter
            // would otherwise replace.
            if (ProcessAreaPoints == null)
                _processAreaPoints = new List<PointF>();
        }
    }
}
