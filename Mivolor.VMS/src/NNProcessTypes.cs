/*
 * Defines shared data types for the neural-network analytics: a TCP port and service name, the
 * zone shapes a camera can watch, per-object detection thresholds, detector output blobs and a
 * detector parameter set. Each class is cloned through a copy constructor that copies its lists
 * element by element, and each compares by value over its settings. Setters replace a null list
 * with an empty one and keep numbers in range. The detector parameters also repair zero track
 * settings after deserialization.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Mivolor.VMS
{
    #region Constants
    public static class NNConstants
    {
        public const int TcpPort = 22124;

        public static string ServiceName = "NNModule";
    }
    #endregion

    #region Zones
    [Serializable]
    public abstract class NNZone : ICloneable
    {
        private int _index;

        #region Interface
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public NNZone()
        {
        }

        public NNZone(NNZone zone)
        {
            if (zone == null)
                throw new ArgumentNullException();

            Index = zone.Index;
        }

        public abstract object Clone();

        /// <summary>
        /// Requires the exact same runtime type, so a movement zone and a long-stay zone with equal
        /// Index are unequal; subclasses call this first, which lets their casts succeed.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            if (obj == null || GetType() != obj.GetType()) return false;

            var other = (NNZone)obj;

            return Index == other.Index;
        }

        /// <summary>
        /// Subclasses reuse this Index hash, which stays consistent because equal zones always have
        /// equal indexes.
        /// </summary>
        public override int GetHashCode()
        {
            return Index;
        }

        public abstract string GetTypeDescription();

        /// <summary>
        /// Returns a new list on each call, so a caller can change it freely; the four corners sit
        /// at 5 and 95 on both axes, in order around the rectangle.
        /// </summary>
        public static List<PointF> GetDefaultPoints()
        {
            return new List<PointF>
            {
                new PointF(5, 5),
                new PointF(95, 5),
                new PointF(95, 95),
                new PointF(5, 95)
            };
        }
        #endregion
    }
    
    [Serializable]
    public class NNZoneMovement : NNZone
    {
        /// <summary>
        /// Outline of the zone; never null, because the setter swaps null for an empty list.
        /// </summary>
        private List<PointF> _points = new List<PointF>();
        
        #region Interface
        public List<PointF> Points
        {
            get { return _points; }
            set { _points = value ?? new List<PointF>(); }
        }

        public NNZoneMovement()
        {
        }

        /// <summary>
        /// The base constructor throws on a null zone before Points is read.
        /// </summary>
        public NNZoneMovement(NNZoneMovement zone) : base(zone)
        {
            Points = zone.Points.CreateItemsCopy();
        }

        public override object Clone()
        {
            return new NNZoneMovement(this);
        }

        public override string GetTypeDescription()
        {
            return NNEventType.ZoneMovement.ToUserString();
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj)) return false;
            var other = (NNZoneMovement)obj;

            return Points.AreItemsEqual(other.Points);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }

    [Serializable]
    public class NNZoneLineCross : NNZone
    {
        #region Interface
        /// <summary>
        /// Nullable, so equality tells null apart from both true and false.
        /// </summary>
        public bool? IsFirstDirection { get; set; }
        
        public PointF FirstPoint { get; set; }

        public PointF SecondPoint { get; set; }

        public NNZoneLineCross()
        {
        }

        public NNZoneLineCross(NNZoneLineCross zone) : base(zone)
        {
            IsFirstDirection = zone.IsFirstDirection;
            FirstPoint = zone.FirstPoint;
            SecondPoint = zone.SecondPoint;
        }

        public override object Clone()
        {
            return new NNZoneLineCross(this);
        }

        public override string GetTypeDescription()
        {
            return NNEventType.LineCross.ToUserString();
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj)) return false;
            var other = (NNZoneLineCross)obj;

            // Endpoints are compared exactly and by position, so a line with its two points
            // swapped is a different zone.
            return IsFirstDirection == other.IsFirstDirection &&
                   FirstPoint == other.FirstPoint &&
                   SecondPoint == other.SecondPoint;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }

    [Serializable]
    public class NNZoneLongStay : NNZone
    {
        private List<PointF> _points = new List<PointF>();
        /// <summary>
        /// The start values of 30 seconds and 1000 ms lie inside the ranges the setters enforce.
        /// </summary>
        private int _staySeconds = 30;
        private int _fadeTimeMs = 1000;

        #region Interface
        public List<PointF> Points
        {
            get { return _points; }
            set { _points = value ?? new List<PointF>(); }
        }

        public int StaySeconds
        {
            get { return _staySeconds; }
            set { _staySeconds = value.LimitToRange(1, 86400); } // From 1 seconds to 1 day
        }

        public int FadeTimeMs
        {
            get { return _fadeTimeMs; }
            set { _fadeTimeMs = value.LimitToRange(100, 10000); } // From 0.1 to 10 seconds
        }

        public NNZoneLongStay()
        {
        }

        public NNZoneLongStay(NNZoneLongStay zone) : base(zone)
        {
            // Copies through the setters, so the 1..86400 and 100..10000 limits apply again in the
            // copy.
            Points = zone.Points.CreateItemsCopy();
            StaySeconds = zone.StaySeconds;
            FadeTimeMs = zone.FadeTimeMs;
        }

        public override object Clone()
        {
            return new NNZoneLongStay(this);
        }

        public override string GetTypeDescription()
        {
            return NNEventType.ZoneLongStay.ToUserString();
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj)) return false;
            var other = (NNZoneLongStay)obj;

            return Points.AreItemsEqual(other.Points) && StaySeconds == other.StaySeconds && FadeTimeMs == other.FadeTimeMs;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
    #endregion

    #region Person identification
    [Serializable]
    public class NNDetectionThreshold : ICloneable
    {
        private const float DEFAULT_THRESHOLD = 0.5f;

        private float _threshold = DEFAULT_THRESHOLD;

        #region Interface
        public NNObjectType ObjectType { get; set; }
        
        public float Threshold
        {
            get { return _threshold; }
            // Out-of-range input is replaced with 0.5 rather than clamped; 0 and 1 themselves are
            // kept.
            set { _threshold = value < 0 || value > 1 ? DEFAULT_THRESHOLD : value; }
        }

        public NNDetectionThreshold()
        {

        }

        /// <summary>
        /// The threshold goes through the setter, so new NNDetectionThreshold(type, 2f) stores 0.5.
        /// </summary>
        public NNDetectionThreshold(NNObjectType objectType, float threshold)
        {
            ObjectType = objectType;
            Threshold = threshold;
        }

        public NNDetectionThreshold(NNDetectionThreshold threshold)
        {
            if (threshold == null)
                throw new ArgumentNullException();

            ObjectType = threshold.ObjectType;
            Threshold = threshold.Threshold;
        }

        public virtual object Clone()
        {
            return new NNDetectionThreshold(this);
        }

        public override bool Equals(object obj)
        {
            var other = obj as NNDetectionThreshold;
            // Uses "as", so a derived instance can equal a base one with the same fields;
            // thresholds are compared as exact floats.
            return other != null && ObjectType == other.ObjectType && Threshold == other.Threshold;
        }

        public override int GetHashCode()
        {
            return ObjectType.GetHashCode();
        }
        #endregion
    }

    [Serializable]
    public class NNDetectorResult : ICloneable
    {
        private List<NNAnalyticsBlob> _blobs = new List<NNAnalyticsBlob>();
        
        #region Interface
        public List<NNAnalyticsBlob> Blobs
        {
            get { return _blobs; }
            set { _blobs = value ?? new List<NNAnalyticsBlob>(); }
        }

        /// <summary>
        /// True for a new result, and also after Blobs is set to null, since the setter then stores
        /// an empty list.
        /// </summary>
        public bool IsEmpty { get { return _blobs.Count == 0; } }

        public NNDetectorResult()
        {
        }

        public NNDetectorResult(NNDetectorResult result)
        {
            if (result == null)
                throw new ArgumentNullException();

            // Blobs are cloned item by item, so changing a blob in the copy leaves the source
            // untouched.
            Blobs = result.Blobs.CloneAllItems();
        }

        public virtual object Clone()
        {
            return new NNDetectorResult(this);
        }

        public override bool Equals(object obj)
        {
            NNDetectorResult other = obj as NNDetectorResult;
            return other != null && Blobs.AreItemsEqual(other.Blobs);
        }

        /// <summary>
        /// Order-dependent hash built from blob hashes: an empty list gives 17, and one blob with
        /// hash h gives 17*31+h = 527+h. unchecked keeps overflow from throwing on long lists.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            foreach (NNAnalyticsBlob blob in Blobs)
                hash = unchecked(hash * 31 + blob.GetHashCode());
            return hash;
        }
        #endregion
    }

    [Serializable]
    public class NNAnalyticsBlob : VideoAnalyticsBlob
    {

        #region Interface
        public NNObjectType Type { get; set; }
        
        public float Probability { get; set; }

        public bool? IsOk { get; set; }
        
        public NNAnalyticsBlob()
        {
        }

        public NNAnalyticsBlob(NNAnalyticsBlob blob) : base(blob)
        {
            Type = blob.Type;
            Probability = blob.Probability;
            IsOk = blob.IsOk;
        }

        public override object Clone()
        {
            return new NNAnalyticsBlob(this);
        }

        /// <summary>
        /// Requires equal runtime types and equal base state before it compares the added fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            if (obj == null || GetType() != obj.GetType()) return false;
            var other = (NNAnalyticsBlob)obj;

            return base.Equals(other) && Type == other.Type &&
                Probability == other.Probability && IsOk == other.IsOk;
        }

        /// <summary>
        /// Hashes only the inherited ID, which NNDetectorResult folds into its own hash.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
        #endregion
    }

    [Serializable]
    public class NNDetectorParams : ICloneable
    {
        /// <summary>
        /// This class keeps its own track precision default of 0.5, which differs from the camera
        /// module's 0.4.
        /// </summary>
        private const float DEFAULT_TRACK_PRECISION = 0.5f;
        private const int DEFAULT_TRACK_HISTORY_SIZE = 5;

        /// <summary>
        /// One threshold per entry; the list itself does not stop two entries for the same object
        /// type.
        /// </summary>
        private List<NNDetectionThreshold> _thresholds = new List<NNDetectionThreshold>();
        private int _maxImageWidth = 640;
        private int _detectionPeriodMs = 250;
        private float _trackPrecision = DEFAULT_TRACK_PRECISION;
        private int _trackHistorySize = DEFAULT_TRACK_HISTORY_SIZE;
        private NNNetworkType _networkType;

        #region Interface
        public Guid CameraID { get; set; }

        public List<NNDetectionThreshold> Thresholds
        {
            get { return _thresholds; }
            set { _thresholds = value ?? new List<NNDetectionThreshold>(); }
        }
        
        public int DetectionPeriodMs
        {
            get { return _detectionPeriodMs; }
            set { _detectionPeriodMs = value.LimitToRange(0, 300000); }
        }

        public int MaxImageWidth
        {
            get { return _maxImageWidth; }
            set { _maxImageWidth = value.LimitToRange(0, 1920); }
        }

        public bool DisableTracker { get; set; }

        public float TrackPrecision
        {
            get { return _trackPrecision; }
            set { _trackPrecision = value < 0.1f || value > 1f ? DEFAULT_TRACK_PRECISION : value; }
        }

        public int TrackHistorySize
        {
            get { return _trackHistorySize; }
            set { _trackHistorySize = value.LimitToRange(0, 50); }
        }

        public NNNetworkType NetworkType
        {
            get { return _networkType; }
            set { _networkType = value; }
        }
        #endregion


        public NNDetectorParams()
        {
        }

        /// <summary>
        /// Throws on null, then copies through the setters, so values are validated again and
        /// thresholds are cloned item by item.
        /// </summary>
        public NNDetectorParams(NNDetectorParams detectorParams)
        {
            if (detectorParams == null)
                throw new ArgumentNullException();

            CameraID = detectorParams.CameraID;
            Thresholds = detectorParams.Thresholds.CloneAllItems();
            DisableTracker = detectorParams.DisableTracker;
            TrackPrecision = detectorParams.TrackPrecision;
            TrackHistorySize = detectorParams.TrackHistorySize;
            DetectionPeriodMs = detectorParams.DetectionPeriodMs;
            MaxImageWidth = detectorParams.MaxImageWidth;
            NetworkType = detectorParams.NetworkType;
        }

        public virtual object Clone()
        {
            return new NNDetectorParams(this);
        }

        public override bool Equals(object obj)
        {
            NNDetectorParams other = obj as NNDetectorParams;
            return other != null && CameraID == other.CameraID &&
                   Thresholds.AreItemsEqual(other.Thresholds) &&
                   DisableTracker == other.DisableTracker &&
                   TrackPrecision == other.TrackPrecision &&
                   TrackHistorySize == other.TrackHistorySize &&
                   DetectionPeriodMs == other.DetectionPeriodMs &&
                   MaxImageWidth == other.MaxImageWidth &&
                   NetworkType == other.NetworkType;
        }

        /// <summary>
        /// Only the thresholds feed the hash; instances that differ in other fields still come out
        /// unequal through Equals.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            foreach (NNDetectionThreshold threshold in Thresholds)
                hash = unchecked(hash * 31 + threshold.GetHashCode());
            return hash;
        }

        /// <summary>
        /// Deserialization writes fields without the setters, so a zero track precision and a zero
        /// history size are replaced with 0.5 and 5; unlike the camera module, nothing else is
        /// repaired here.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            if (_trackPrecision == 0)
                _trackPrecision = DEFAULT_TRACK_PRECISION;

            if (_trackHistorySize == 0)
                _trackHistorySize = DEFAULT_TRACK_HISTORY_SIZE;
        }
    }
    #endregion
}
