/*
 * Configures the server-side queue analytics module for a camera: a mode, a sensitivity, detection
 * and averaging periods, an image-width cap, a maximum human count and a list of polygon zones.
 * Each numeric setter bounds its input through LimitToRange. The copy constructor passes config to
 * the base constructor and then assigns through these setters. A new instance turns on auto alarm
 * at 300 seconds and starts with one four-corner zone. The module reports the Queue event type and
 * is marked as not indexable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    [Serializable]
    public class QueueCameraModule : CameraModule
    {
        private QueueMode _mode;
        /// <summary>
        /// This public default for MaxImageWidth is also one of the widths listed by
        /// GetSupportedMaxImageSizes.
        /// </summary>
        public const int DefaultMaxImageWidth = 1280;

        private const int DEFAULT_AUTO_ALARM_SEC = 300;
        private const int DEFAULT_SENS = 70;
        private const int DEFAULT_DETECTION_PERIOD_MS = 500;
        private const int DEFAULT_AVERAGING_PERIOD_SEC = 5;
        private const int MAX_PERCENT_VALUE = 100;

        /// <summary>
        /// ID returns this fixed value, and GetHashCode hashes it, so every instance of this class
        /// has the same hash code.
        /// </summary>
        public static readonly Guid ModuleID = new Guid("{065278A3-F988-42C8-B3FF-EB6CD126B3B8}");
        public static readonly Version MinimumVersion = new Version(1, 9, 9, 752);

        public static string ModuleName
        {
            get
            {
                return Resources.QueueCameraModule_ModuleName;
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
                return false;
            }
        }

        public QueueMode Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;
            }
        }

        /// <summary>
        /// Stored as a double and bounded by 0 and MAX_PERCENT_VALUE (100) through LimitToRange;
        /// the default is 70.
        /// </summary>
        public double Sensitivity
        {
            get
            {
                return _sensitivity;
            }
            set
            {
                _sensitivity = value.LimitToRange(0, MAX_PERCENT_VALUE);
            }
        }

        /// <summary>
        /// Bounded by 0 and 30000 through LimitToRange; the default is 500.
        /// </summary>
        public int DetectionPeriodMs
        {
            get
            {
                return _detectionPeriodMs;
            }
            set
            {
                _detectionPeriodMs = value.LimitToRange(0, 30000);
            }
        }

        /// <summary>
        /// Bounded by 0 and 60 through LimitToRange; the default is 5.
        /// </summary>
        public int AveragingPeriodSec
        {
            get
            {
                return _averagingPeriodSec;
            }
            set
            {
                _averagingPeriodSec = value.LimitToRange(0, 60);
            }
        }

        /// <summary>
        /// Bounded by 0 and 1920. Both bounds appear as widths in GetSupportedMaxImageSizes, where
        /// 0 is paired with a height of 0.
        /// </summary>
        public int MaxImageWidth
        {
            get
            {
                return _maxImageWidth;
            }
            set
            {
                _maxImageWidth = value.LimitToRange(0, 1920);
            }
        }

        /// <summary>
        /// Bounded by 1 and 1000; the default is 5.
        /// </summary>
        public int MaxHumanCount
        {
            get
            {
                return _maxHumanCount;
            }
            set
            {
                _maxHumanCount = value.LimitToRange(1, 1000);
            }
        }

        /// <summary>
        /// Never null: the setter substitutes an empty list, and OnDeserialized repairs a null read
        /// from the stream.
        /// </summary>
        public List<QueueZone> Zones
        {
            get
            {
                return _zones;
            }
            set
            {
                _zones = value ?? new List<QueueZone>();
            }
        }

        private double _sensitivity = DEFAULT_SENS;
        private int _detectionPeriodMs = DEFAULT_DETECTION_PERIOD_MS;
        private int _averagingPeriodSec = DEFAULT_AVERAGING_PERIOD_SEC;
        private RectangleF _processArea = new RectangleF(5, 5, 90, 90);
        private int _maxHumanCount = 5;
        private int _maxImageWidth = DefaultMaxImageWidth;
        private List<QueueZone> _zones = new List<QueueZone>();

        /// <summary>
        /// Sets AutoAlarm and AutoAlarmSeconds, which are inherited from CameraModule, and adds
        /// zone index 1 with corners (5,5), (95,5), (95,95) and (5,95) in that order.
        /// </summary>
        public QueueCameraModule()
        {
            AutoAlarm = true;
            AutoAlarmSeconds = DEFAULT_AUTO_ALARM_SEC;
            Zones.Add(new QueueZone
            {
                Index = 1,
                Points = new List<PointF>
                {
                    new PointF(5, 5),
                    new PointF(95, 5),
                    new PointF(95, 95),
                    new PointF(5, 95)
                }
            });
        }

        /// <summary>
        /// Zones is set from CloneAllItems rather than sharing config.Zones, and Clone builds its
        /// copy through this constructor.
        /// </summary>
        public QueueCameraModule(QueueCameraModule config) : base(config)
        {
            Mode = config.Mode;
            Sensitivity = config.Sensitivity;
            DetectionPeriodMs = config.DetectionPeriodMs;
            AveragingPeriodSec = config.AveragingPeriodSec;
            MaxHumanCount = config.MaxHumanCount;
            MaxImageWidth = config.MaxImageWidth;
            Zones = config.Zones.CloneAllItems();
        }

        public override object Clone()
        {
            return new QueueCameraModule(this);
        }

        /// <summary>
        /// The as-cast also accepts subclasses. base.Equals then compares the inherited settings,
        /// Sensitivity is compared with exact double equality, and zones are compared with
        /// AreItemsEqual.
        /// </summary>
        public override bool Equals(object obj)
        {
            QueueCameraModule cfg = obj as QueueCameraModule;
            return cfg != null
                   && base.Equals(cfg)
                   && Mode == cfg.Mode
                   && Sensitivity == cfg.Sensitivity
                   && DetectionPeriodMs == cfg.DetectionPeriodMs
                   && AveragingPeriodSec == cfg.AveragingPeriodSec
                   && MaxHumanCount == cfg.MaxHumanCount
                   && MaxImageWidth == cfg.MaxImageWidth
                   && Zones.AreItemsEqual(cfg.Zones);
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override CameraEventType? GetEventType()
        {
            return CameraEventType.Queue;
        }

        public override string GetModuleName()
        {
            return ModuleName;
        }

        /// <summary>
        /// Pairs the two arrays by index up to the shorter length. Both arrays hold eight entries,
        /// so eight sizes come back, ending with 0×0; for example, index 4 gives 1280×720.
        /// </summary>
        public static List<Size> GetSupportedMaxImageSizes()
        {
            int[] widths = { 640, 800, 960, 1024, DefaultMaxImageWidth, 1600, 1920, 0 };
            int[] heights = { 480, 600, 540, 768, 720, 1200, 1080, 0 };

            List<Size> values = new List<Size>();
            for (int i = 0; i < Math.Min(widths.Length, heights.Length); ++i)
            {
                values.Add(new Size(widths[i], heights[i]));
            }

            return values;
        }

        /// <summary>
        /// Runs after deserialization, which skips field initializers, so a stream without zones
        /// would otherwise leave _zones null.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (_zones == null)
            {
                _zones = new List<QueueZone>();
            }
        }
    }
}
