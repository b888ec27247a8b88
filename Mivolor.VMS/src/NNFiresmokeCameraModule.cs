/*
 * Holds the settings of a server-side fire and smoke detection module for a camera: zones,
 * detection threshold, detection period, maximum image width, object groups and an exclusion mask.
 * Setters keep each value in range or fall back to a default, and keep the lists from being null.
 * The copy constructor, which Clone calls, gives each copy its own zones, group list and mask, and
 * Equals compares every setting. A hook after deserialization restores a missing group list, and a
 * static method lists the image sizes that can be chosen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    /// <summary>
    /// Unlike the counter, automatic alarms are on by default with a 30-second timeout, the
    /// threshold default is 0.2 and the width default is 0.
    /// </summary>
    [Serializable]
    public class NNFireSmokeCameraModule : CameraModule
    {
        private const int DEFAULT_AUTO_ALARM_SEC = 30;
        private const float DEFAULT_DETECTION_THRESHOLD = 0.2f;

        public const int DefaultMaxImageWidth = 0;

        /// <summary>
        /// This fixed ID is what ID returns and what GetHashCode hashes, so every instance of this
        /// module shares one hash.
        /// </summary>
        public static readonly Guid ModuleID = new Guid ("{B72577B8-0464-44EF-8970-C63795AD5824}");

		//common
        private List<NNZone> _zones = new List<NNZone> ();
        private float _detectionThreshold = DEFAULT_DETECTION_THRESHOLD;
        /// <summary>
        /// Field initializers bypass the setters, so these defaults are not range checked; 250 ms
        /// lies inside the 0..300000 range anyway.
        /// </summary>
        private int _detectionPeriodMs = 250;
		private int _maxImageWidth = DefaultMaxImageWidth;
        private List<NNObjectGroupType> _objectGroupTypes = new List<NNObjectGroupType> ();
		private CameraMotionMask _exclusionMask;

		public static string ModuleName
		{
			get { return Resources.NNFireSmokeCameraModule_ModuleName; }
		}

		public static readonly Version MinimumVersion = new Version (2, 2, 2, 147);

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


        public List <NNZone> Zones
        {
            get { return _zones; }

            // A null is stored as an empty list, so Zones never returns null after a set.
            set { _zones = value ?? new List <NNZone> (); }
        }


        public float DetectionThreshold
        {
            get { return _detectionThreshold; }

            // A value outside 0..1 falls back to 0.2.
            set { _detectionThreshold = (value < 0 || value > 1) ? DEFAULT_DETECTION_THRESHOLD : value; }
        }


        public int DetectionPeriodMs
        {
            get { return _detectionPeriodMs; }

            set { _detectionPeriodMs = value.LimitToRange (0, 300000); }
        }


        public int MaxImageWidth
        {
            get { return _maxImageWidth; }

            // Clamped rather than reset, so 2560 becomes 1920 and -1 becomes 0; 0 is both the
            // default and the last supported size.
            set { _maxImageWidth = value.LimitToRange (0, 1920); }
        }


        public List <NNObjectGroupType> ObjectGroupTypes
        {
            get { return _objectGroupTypes; }

            // The same null rule as Zones applies; OnDeserialized covers a null that arrives from
            // a stream without going through this setter.
            set { _objectGroupTypes = value ?? new List <NNObjectGroupType> (); }
        }


		public CameraMotionMask ExclusionMask
		{
			get { return _exclusionMask; }
			// The reference is stored as given; cloning happens only in the copy constructor.
			set { _exclusionMask = value; }
		}


		public NNFireSmokeCameraModule ()
		{
			AutoAlarm = true;
			AutoAlarmSeconds = DEFAULT_AUTO_ALARM_SEC;

			// New instances list Fire and Smoke as their object groups by default.
			ObjectGroupTypes.Add (NNObjectGroupType.Fire);
			ObjectGroupTypes.Add (NNObjectGroupType.Smoke);
		}

        /// <summary>
        /// Every value passes through its setter again, so a value that is already in range is
        /// copied unchanged.
        /// </summary>
        public NNFireSmokeCameraModule (NNFireSmokeCameraModule config) : base (config)
        {
			Zones = config.Zones.CloneAllItems ();
			DetectionThreshold = config.DetectionThreshold;
			MaxImageWidth = config.MaxImageWidth;
			DetectionPeriodMs = config.DetectionPeriodMs;
			ObjectGroupTypes = CollectionExtensions.CreateItemsCopy (config.ObjectGroupTypes);
			// The mask is cloned when present, so editing the copy's mask leaves the source
			// untouched.
			ExclusionMask = (config.ExclusionMask != null) ? (CameraMotionMask) config.ExclusionMask.Clone () : null;
        }

        public override object Clone ()
        {
            return new NNFireSmokeCameraModule (this);
        }

        /// <summary>
        /// Zones and group lists are compared item by item, the threshold uses exact float
        /// equality, and Object.Equals treats two null masks as equal.
        /// </summary>
        public override bool Equals (Object obj)
        {
			NNFireSmokeCameraModule other = obj as NNFireSmokeCameraModule;

			return (other != null) &&
				base.Equals (other) &&
				Zones.AreItemsEqual (other.Zones) &&
				DetectionThreshold == other.DetectionThreshold &&
				MaxImageWidth == other.MaxImageWidth &&
				DetectionPeriodMs == other.DetectionPeriodMs &&
				ObjectGroupTypes.AreItemsEqual (other.ObjectGroupTypes) &&
				Object.Equals (ExclusionMask, other.ExclusionMask);
        }

        /// <summary>
        /// Instances that are equal share an ID, so this hash stays consistent with Equals.
        /// </summary>
        public override int GetHashCode ()
        {
            return ID.GetHashCode ();
        }


        public override CameraEventType? GetEventType ()
        {
            return CameraEventType.NNFireSmokeEvent;
        }


        public override string GetModuleName ()
        {
            return ModuleName;
        }

        /// <summary>
        /// Widths and heights are paired by index. For example, entry 2 gives 960x540 and the last
        /// entry gives 0x0.
        /// </summary>
        public static List<Size> GetSupportedMaxImageSizes ()
        {
            int[] widths = new int[]{ 
                640,
                800,
                960,
                1024,
                1280,
                1600,
                1920,
                0
            };
            int[] heights = new int[]{
                480,
                600,
                540,
                768,
                720,
                1200,
                1080,
                0
            };
            List<Size> list = new List<Size>();
            // Only as many pairs as the shorter array holds are built, so an extra width or height
            // is silently dropped.
            for (int i = 0; i < Math.Min(widths.Length, heights.Length); i++)
            {
                list.Add(new Size(widths[i], heights[i]));
            }
            return list;
        }

        /// <summary>
        /// Runs after deserialization, so a list that an older stream lacked is restored before the
        /// object is used.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized (StreamingContext context)
        {
			// Only the list is repaired; other fields keep their field initializers or their
			// serialized values.
			if (_objectGroupTypes == null)
			{
				_objectGroupTypes = new List <NNObjectGroupType> ();
			}
        }
    }
}
