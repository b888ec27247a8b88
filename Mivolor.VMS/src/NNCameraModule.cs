/*
 * Configures the neural-network camera analytics module: zones, detection and tracking tuning,
 * object groups, an exclusion mask and a network type, plus the module identity and alarm rules
 * reported to the CameraModule base. Each numeric setter keeps its value in range, either by
 * falling back to a default or through LimitToRange. The copy constructor writes through those
 * setters, so clones are validated again. Zones and object groups are copied into new lists and
 * the exclusion mask is cloned, so a clone can be edited without touching its source. After binary
 * deserialization a hook repairs fields that were written without going through the setters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
    [Serializable]
    public class NNCameraModule : CameraModule
    {
        public static readonly Guid ModuleID = new Guid("{DBA15848-551A-41C1-A247-274FD05B1AAE}");
        public static string ModuleName { get { return Properties.Resources.NNCameraModule_ModuleName; } }

        public const int DefaultMaxImageWidth = 640; // These values must correspond values in SupportedImageSizes list

        public static readonly Version MinimumVersion = new Version(2, 0, 9, 114);

        /// <summary>
        /// Defaults used by the constructor and the setters below; the track defaults also refill
        /// zero fields after deserialization.
        /// </summary>
        private const int DEFAULT_AUTO_ALARM_SEC = 30;
        private const float DEFAULT_DETECTION_THRESHOLD = 0.5f;
        private const float DEFAULT_TRACK_PRECISION = 0.4f;
        private const int DEFAULT_TRACK_HISTORY_SIZE = 5;
        private const int MIN_AVERAGING_VALUE = 1;
        private const int MAX_AVERAGING_VALUE = 100;
        private const int DEFAULT_AVERAGING_HISTORY_SIZE = 3;
        private const int DEFAULT_AVERAGING_THRESHOLD = 2;

        /// <summary>
        /// The field initializers give non-null lists at construction; if _objectGroupTypes comes
        /// back null from deserialization, the hook below re-creates it.
        /// </summary>
        private List<NNZone> _zones = new List<NNZone>();
        private float _detectionThreshold = DEFAULT_DETECTION_THRESHOLD;
        private int _maxImageWidth = DefaultMaxImageWidth;
        private int _detectionPeriodMs = 250;
        private List<NNObjectGroupType> _objectGroupTypes = new List<NNObjectGroupType>();
        private float _trackPrecision = DEFAULT_TRACK_PRECISION;
        private int _trackHistorySize = DEFAULT_TRACK_HISTORY_SIZE;
        private CameraMotionMask _exclusionMask;
        private int _averagingHistorySize = DEFAULT_AVERAGING_HISTORY_SIZE;
        private int _averagingThreshold = DEFAULT_AVERAGING_THRESHOLD;
        private NNNetworkType _networkType;

        public List<NNZone> Zones
        {
            get { return _zones; }
            set { _zones = value ?? new List<NNZone>(); }
        }

        public float DetectionThreshold
        {
            get { return _detectionThreshold; }
            // Out-of-range values are replaced, not clamped: 1.2 and -0.1 both become 0.5, while 0
            // and 1 are kept.
            set { _detectionThreshold = value < 0 || value > 1 ? DEFAULT_DETECTION_THRESHOLD : value; }
        }

        public int DetectionPeriodMs
        {
            get { return _detectionPeriodMs; }
            // Passed through LimitToRange with bounds 0 and 300000 ms, the same bounds
            // NNDetectorParams applies.
            set { _detectionPeriodMs = value.LimitToRange(0, 300000); }
        }

        public int MaxImageWidth
        {
            get { return _maxImageWidth; }
            // Bounds 0..1920 take in every width listed by GetSupportedMaxImageSizes, including
            // its trailing 0.
            set { _maxImageWidth = value.LimitToRange(0, 1920); }
        }

        public bool DisableTracker { get; set; }

        public float TrackPrecision 
        {
            get { return _trackPrecision; }
            // Accepted range is 0.1 to 1; anything else, including 0, falls back to 0.4.
            set { _trackPrecision = value < 0.1f || value > 1f ? DEFAULT_TRACK_PRECISION : value; }
        }

        public int TrackHistorySize
        {
            get { return _trackHistorySize; }
            // Zero is accepted here, but after deserialization a zero history size is replaced
            // with 5.
            set { _trackHistorySize = value.LimitToRange(0, 50); }
        }

        public int AveragingHistorySize
        {
            get { return _averagingHistorySize; }
            // Both averaging values share the 1..100 bounds; nothing here ties the threshold to
            // the history size.
            set { _averagingHistorySize = value.LimitToRange(MIN_AVERAGING_VALUE, MAX_AVERAGING_VALUE); }
        }

        public int AveragingThreshold
        {
            get { return _averagingThreshold; }
            set { _averagingThreshold = value.LimitToRange(MIN_AVERAGING_VALUE, MAX_AVERAGING_VALUE); }
        }

        public List<NNObjectGroupType> ObjectGroupTypes
        {
            get { return _objectGroupTypes; }
            set { _objectGroupTypes = value ?? new List<NNObjectGroupType>(); }
        }

        public CameraMotionMask ExclusionMask
        {
            get { return _exclusionMask; }
            set { _exclusionMask = value; }
        }

        public NNNetworkType NetworkType
        {
            get { return _networkType; }
            set { _networkType = value; }
        }

        // Auto alarm handling is implemented on the server, because OnCameraEvent of a client
        // might not be called at all.
        public override bool InternalAutoAlarmHandling { get { return true; } }

        public override Guid ID { get { return ModuleID; } }
        public override bool IsServerAnalytics { get { return true; } }
        public override bool IsIndexable { get { return true; } }

        #region Interface
        /// <summary>
        /// A new module raises auto alarms for 30 seconds, watches the Person and Transport groups,
        /// runs with the tracker off and has one movement zone with index 1 on the default
        /// rectangle.
        /// </summary>
        public NNCameraModule()
        {
            AutoAlarm = true;
            AutoAlarmSeconds = DEFAULT_AUTO_ALARM_SEC;
            ObjectGroupTypes.Add(NNObjectGroupType.Person);
            ObjectGroupTypes.Add(NNObjectGroupType.Transport);
            DisableTracker = true;

            Zones.Add(new NNZoneMovement { Index = 1, Points = NNZone.GetDefaultPoints() } );
        }

        /// <summary>
        /// Every value goes through its setter, so out-of-range source values are normalized in the
        /// copy; the mask is cloned only when present, and null stays null.
        /// </summary>
        public NNCameraModule(NNCameraModule config) : base(config)
        {
            Zones = config.Zones.CloneAllItems();
            DetectionThreshold = config.DetectionThreshold;
            MaxImageWidth = config.MaxImageWidth;
            DetectionPeriodMs = config.DetectionPeriodMs;
            DisableTracker = config.DisableTracker;
            TrackPrecision = config.TrackPrecision;
            TrackHistorySize = config.TrackHistorySize;
            AveragingThreshold = config.AveragingThreshold;
            AveragingHistorySize = config.AveragingHistorySize;
            ObjectGroupTypes = config.ObjectGroupTypes.CreateItemsCopy();
            ExclusionMask = (CameraMotionMask)(config.ExclusionMask != null ? config.ExclusionMask.Clone() : null);
            NetworkType = config.NetworkType;
        }

        public override object Clone()
        {
            return new NNCameraModule(this);
        }

        /// <summary>
        /// Float settings are compared exactly, and the zone and group lists through AreItemsEqual;
        /// the mask is compared with object.Equals, so two null masks match.
        /// </summary>
        public override bool Equals(object obj)
        {
            NNCameraModule other = obj as NNCameraModule;
            return other != null && base.Equals(other) &&
                Zones.AreItemsEqual(other.Zones) &&
                DetectionThreshold == other.DetectionThreshold &&
                MaxImageWidth == other.MaxImageWidth &&
                DetectionPeriodMs == other.DetectionPeriodMs &&
                DisableTracker == other.DisableTracker &&
                TrackPrecision == other.TrackPrecision &&
                TrackHistorySize == other.TrackHistorySize &&
                AveragingThreshold == other.AveragingThreshold &&
                AveragingHistorySize == other.AveragingHistorySize &&
                ObjectGroupTypes.AreItemsEqual(other.ObjectGroupTypes) &&
                Equals(ExclusionMask, other.ExclusionMask) &&
                NetworkType == other.NetworkType;
        }

        /// <summary>
        /// ModuleID is static, so every instance gets the same hash, which stays consistent with
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override CameraEventType? GetEventType()
        {
            return CameraEventType.NNEvent;
        }

        public override string GetModuleName()
        {
            return ModuleName;
        }

        /// <summary>
        /// ZoneExit and both staff-zone events are notifications; every other NN event, and any
        /// info that is not an NNEventInfo, is an alarm.
        /// </summary>
        public override CameraAlarmLevel GetAlarmLevel(CameraEventInfo info)
        {
            NNEventInfo nnInfo = info as NNEventInfo;
            if (nnInfo != null && nnInfo.EventType.In(NNEventType.ZoneExit, NNEventType.StaffZoneActive, NNEventType.StaffZoneInactive))
                return CameraAlarmLevel.Notification;
            else
                return CameraAlarmLevel.Alarm;
        }

        /// <summary>
        /// Pairs widths and heights by index, giving 640x480, 800x600, 960x540, 1024x768, 1280x720,
        /// 1600x1200, 1920x1080 and 0x0; taking the shorter length keeps a mismatch from
        /// overrunning either array.
        /// </summary>
        public static List<Size> GetSupportedMaxImageSizes()
        {
            int[] widths = { DefaultMaxImageWidth, 800, 960, 1024, 1280, 1600, 1920, 0 };
            int[] heights = { 480, 600, 540, 768, 720, 1200, 1080, 0 };

            List<Size> list = new List<Size>();
            for (int i = 0; i < Math.Min(widths.Length, heights.Length); ++i)
                list.Add(new Size(widths[i], heights[i]));

            return list;
        }

        /// <summary>
        /// Deserialization assigns fields directly, without setters or field initializers. This
        /// hook restores a null group list, replaces a zero track precision and history size with
        /// their defaults, and clamps both averaging values into 1..100.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (_objectGroupTypes == null)
                _objectGroupTypes = new List<NNObjectGroupType>();

            if (_trackPrecision == 0)
                _trackPrecision = DEFAULT_TRACK_PRECISION;

            if (_trackHistorySize == 0)
                _trackHistorySize = DEFAULT_TRACK_HISTORY_SIZE;

            _averagingHistorySize = _averagingHistorySize.LimitToRange(MIN_AVERAGING_VALUE, MAX_AVERAGING_VALUE);
            _averagingThreshold = _averagingThreshold.LimitToRange(MIN_AVERAGING_VALUE, MAX_AVERAGING_VALUE);
        }
        #endregion
    }
}
