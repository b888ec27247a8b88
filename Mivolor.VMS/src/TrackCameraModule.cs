/*
 * Holds the settings of the server-side object-tracking module for a camera: sensitivity, object
 * size limits, a minimum object lifetime, a dynamic-mode flag, an optional exclusion mask and a
 * list of zones. Unlike the fire and LPR modules, the double and float setters do not bound a
 * value; anything below 0 or above 100 is swapped for that setting's default. The copy
 * constructor, used by Clone, passes the mask through Clone and the zones through CloneAllItems.
 * OnDeserialized restores the default sensitivity and an empty zone list when deserialization
 * leaves them zero or null.
 */
using System.Collections.Generic;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
    [Serializable]
    public class TrackCameraModule : CameraModule
    {
        public static readonly Guid ModuleID = new Guid("{5E37CF02-BDD8-46BA-AA4A-C9F2B4B59971}");

        public static readonly Version MinimumVersion = new Version(1, 9, 3, 273);

        private const int DEFAULT_AUTO_ALARM_SEC = 30;

        private const int DEFAULT_ALARM_TIME_SEC = 30;

        private const int DEFAULT_SENS = 60;

        private const int DEFAULT_MIN_SIDE = 4;

        private const int DEFAULT_MAX_SIDE = 60;

        private double _sensitivity = DEFAULT_SENS;

        private float _minObjectWidth = DEFAULT_MIN_SIDE;

        private float _minObjectHeight = DEFAULT_MIN_SIDE;

        private float _maxObjectWidth = DEFAULT_MAX_SIDE;

        private float _maxObjectHeight = DEFAULT_MAX_SIDE;

        private List<TrackZone> _zones = new List<TrackZone>();

        private int _minObjectLifeTimeMs;

        private CameraMotionMask _exclusionMask;

        public static string ModuleName
        {
            get { return Properties.Resources.TrackCameraModule_ModuleName; }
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
            get { return true; }
        }

        public double Sensitivity
        {
            get { return _sensitivity; }

            set
            {
                // Example: 150 or -5 becomes 60 (DEFAULT_SENS), while 0 and 100 are stored as
                // given. NaN fails both comparisons and is stored too.
                _sensitivity = value < 0 || value > 100 ? DEFAULT_SENS : value;
            }
        }

        public float MinObjectWidth
        {
            get { return _minObjectWidth; }

            set
            {
                // The same rule applies with DEFAULT_MIN_SIDE (4). The minimum and maximum sides
                // are each checked on their own, never against each other.
                _minObjectWidth = value < 0 || value > 100 ? DEFAULT_MIN_SIDE : value;
            }
        }

        public float MinObjectHeight
        {
            get { return _minObjectHeight; }

            set
            {
                _minObjectHeight = value < 0 || value > 100 ? DEFAULT_MIN_SIDE : value;
            }
        }

        public float MaxObjectWidth
        {
            get { return _maxObjectWidth; }

            set
            {
                // An out-of-range value falls back to DEFAULT_MAX_SIDE (60).
                _maxObjectWidth = value < 0 || value > 100 ? DEFAULT_MAX_SIDE : value;
            }
        }

        public float MaxObjectHeight
        {
            get { return _maxObjectHeight; }

            set
            {
                _maxObjectHeight = value < 0 || value > 100 ? DEFAULT_MAX_SIDE : value;
            }
        }

        public int MinObjectLifeTimeMs
        {
            get { return _minObjectLifeTimeMs; }

            // This starts at 0, since the field has no initializer, and is bounded to 0..3000.
            set { _minObjectLifeTimeMs = value.LimitToRange(0, 3000); }
        }

        public bool UseDynamicMode { get; set; }

        public CameraMotionMask ExclusionMask
        {
            get { return _exclusionMask; }
            set { _exclusionMask = value; }
        }

        public List<TrackZone> Zones
        {
            get { return _zones; }
            set { _zones = value ?? new List<TrackZone>(); }
        }

        [SuppressMessage("ReSharper", "UnusedMember.Global", Justification = "serialization")]
        [SuppressMessage("ReSharper", "UnusedMember.Local", Justification = "serialization")]
        public TrackCameraModule()
        {
            AutoAlarm = true;
            AutoAlarmSeconds = DEFAULT_AUTO_ALARM_SEC;
        }

        public TrackCameraModule(TrackCameraModule config) : base(config)
        {
            Sensitivity = config.Sensitivity;
            MinObjectWidth = config.MinObjectWidth;
            MinObjectHeight = config.MinObjectHeight;
            MaxObjectWidth = config.MaxObjectWidth;
            MaxObjectHeight = config.MaxObjectHeight;
            MinObjectLifeTimeMs = config.MinObjectLifeTimeMs;
            UseDynamicMode = config.UseDynamicMode;
            // A null mask stays null because of ?., and otherwise the copy receives whatever the
            // mask's Clone returns.
            ExclusionMask = (CameraMotionMask)config.ExclusionMask?.Clone();
            Zones = config.Zones.CloneAllItems();
        }

        public override object Clone()
        {
            return new TrackCameraModule(this);
        }

        public override bool Equals(object obj)
        {
            var config = obj as TrackCameraModule;
            // The static object.Equals treats two null masks as equal and a single null mask as
            // unequal before it calls the mask's own Equals.
            return config != null &&
                   base.Equals(config) &&
                   Sensitivity == config.Sensitivity &&
                   MinObjectWidth == config.MinObjectWidth &&
                   MinObjectHeight == config.MinObjectHeight &&
                   MaxObjectWidth == config.MaxObjectWidth &&
                   MaxObjectHeight == config.MaxObjectHeight &&
                   MinObjectLifeTimeMs == config.MinObjectLifeTimeMs &&
                   UseDynamicMode == config.UseDynamicMode &&
                   Equals(ExclusionMask, config.ExclusionMask) &&
                   Zones.AreItemsEqual(config.Zones);
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override CameraEventType? GetEventType()
        {
            return CameraEventType.TrackEvent;
        }

        public override string GetModuleName()
        {
            return ModuleName;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // A sensitivity of 0, which the setter accepts, is read as unset here and becomes 60
            // after deserialization.
            if (_sensitivity == 0)
            {
                _sensitivity = DEFAULT_SENS;
            }

            // This keeps Zones non-null, as its setter does, so callers can enumerate it without a
            // null check.
            if (_zones == null)
            {
                _zones = new List<TrackZone>();
            }
        }
    }

}
