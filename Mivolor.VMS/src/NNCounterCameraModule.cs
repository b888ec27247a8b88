/*
 * Configures a server-side neural-network counting module for one camera: its zones, detection
 * threshold and period, image width cap, track precision and history, exclusion mask and counting
 * mode. The setters either clamp input or replace out-of-range input with a default. The copy
 * constructor, which Clone uses, assigns through those setters, copies the zones through
 * CloneAllItems and clones the exclusion mask. Equals compares every setting along with the base
 * module state, while the hash uses only the module ID. After deserialization, OnDeserialized
 * restores defaults for fields that come back null or zero.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    [Serializable]
    public class NNCounterCameraModule : CameraModule
    {
        public const int DefaultMaxImageWidth = 640;
        private const int DEFAULT_AUTO_ALARM_SEC = 0;
        private const float DEFAULT_DETECTION_THRESHOLD = 0.5f;
        private const float DEFAULT_TRACK_PRECISION = 0.4f;

        private const int DEFAULT_TRACK_HISTORY_SIZE = 5;

        private List<NNZone> _zones = new List<NNZone>();
        private float _detectionThreshold = 0.5f;
        private int _detectionPeriodMs = 200;
        private int _maxImageWidth = DefaultMaxImageWidth;
        private List<NNObjectGroupType> _objectGroupTypes = new List<NNObjectGroupType>();
        private float _trackPrecision = DEFAULT_TRACK_PRECISION;
        private int _trackHistorySize = DEFAULT_TRACK_HISTORY_SIZE;
        private CameraMotionMask _exclusionMask;
        private NNCounterMode _mode = NNCounterMode.PeopleAlg2;
        /// <summary>
        /// Identifies this module type; ID returns it, and GetHashCode hashes it.
        /// </summary>
        public static readonly Guid ModuleID = new Guid ("{6BCC2116-A48F-4132-A118-B49BD267DA16}");

		public static string ModuleName
		{
			get { return Resources.NNCounterCameraModule_ModuleName; }
		}

		public static readonly Version MinimumVersion = new Version (2, 0, 15, 154);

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



        public List<NNZone> Zones
        {
            get { return _zones; }

            // Null is replaced by an empty list, so callers can always enumerate Zones.
            set { _zones = value ?? new List<NNZone> (); }
        }


        public float DetectionThreshold
        {
            get { return _detectionThreshold; }

            // Values outside 0..1 fall back to the 0.5 default instead of being clamped, e.g. 1.2
            // becomes 0.5, not 1.
            set { _detectionThreshold = (value < 0 || value > 1) ? DEFAULT_DETECTION_THRESHOLD : value; }
        }


        public int DetectionPeriodMs
        {
            get { return _detectionPeriodMs; }

            // Passed through LimitToRange with the bounds 0 and 300000 ms, which is five minutes.
            set { _detectionPeriodMs = value.LimitToRange (0, 300000); }
        }


        public int MaxImageWidth
        {
            get { return _maxImageWidth; }

            set { _maxImageWidth = value.LimitToRange (0, 1920); }
        }


		/// <summary>
		/// Рассчитанные NN-объекты будут попадать в списки заданных в этом списке типов.
		/// </summary>
		[Obsolete]
        public List<NNObjectGroupType> ObjectGroupTypes
        {
            get { return _objectGroupTypes; }

            set { _objectGroupTypes = value ?? new List<NNObjectGroupType> (); }
        }


        public float TrackPrecision
        {
            get { return _trackPrecision; }

            // Values below 0.1 or above 1.0 reset to the 0.4 default, e.g. 0.05 becomes 0.4.
            set { _trackPrecision = (value < 0.1f || value > 1.0f) ? DEFAULT_TRACK_PRECISION : value; }
        }


		public int TrackHistorySize
		{
			get { return _trackHistorySize; }

			// Passed through LimitToRange with the bounds 0 and 50.
			set { _trackHistorySize = value.LimitToRange (0, 50); }
		}

        public CameraMotionMask ExclusionMask
        {
            get { return _exclusionMask; }

            set { _exclusionMask= value; }
        }

        public NNCounterMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }


        /// <summary>
        /// Default construction turns auto-alarm off with zero seconds and seeds the obsolete group
        /// list with Person. Copied instances take the list from their source instead.
        /// </summary>
        public NNCounterCameraModule ()
		{
			AutoAlarm = false;
			AutoAlarmSeconds = DEFAULT_AUTO_ALARM_SEC;

			ObjectGroupTypes.Add (NNObjectGroupType.Person);
		}

        public NNCounterCameraModule (NNCounterCameraModule config) : base (config)
        {
			// Every setting is assigned through its setter, so the source values are checked again
			// on the copy.
			Zones = config.Zones.CloneAllItems ();
			DetectionThreshold = config.DetectionThreshold;
			DetectionPeriodMs = config.DetectionPeriodMs;
			MaxImageWidth = config.MaxImageWidth;
			ObjectGroupTypes = CollectionExtensions.CreateItemsCopy (config.ObjectGroupTypes);
			TrackPrecision = config.TrackPrecision;
			TrackHistorySize = config.TrackHistorySize;
			// The mask is cloned when present and stays null otherwise; the cast is needed because
			// Clone returns object.
			ExclusionMask = (CameraMotionMask) ((config.ExclusionMask != null) ? config.ExclusionMask.Clone () : null);
            Mode = config.Mode;
        }

        public override object Clone ()
        {
            return new NNCounterCameraModule (this);
        }

        public override bool Equals (Object obj)
        {
			NNCounterCameraModule other = obj as NNCounterCameraModule;

			// Equality needs an instance of this class, equal base state and item-by-item equal
			// zones and group types. Threshold and precision must match exactly as floats.
			// Object.Equals on the masks counts two null masks as equal.
			return (other != null) &&
				base.Equals (other) &&
				Zones.AreItemsEqual (other.Zones) &&
				DetectionThreshold == other.DetectionThreshold &&
				DetectionPeriodMs == other.DetectionPeriodMs &&
				MaxImageWidth == other.MaxImageWidth &&
				TrackPrecision == other.TrackPrecision &&
				TrackHistorySize == other.TrackHistorySize &&
				ObjectGroupTypes.AreItemsEqual (other.ObjectGroupTypes) &&
				Object.Equals (ExclusionMask, other.ExclusionMask) && 
                Mode == other.Mode;
        }

        /// <summary>
        /// Hashes only the static module ID, so every instance of this class gets the same hash
        /// code. This agrees with Equals, because equal objects always hash alike.
        /// </summary>
        public override int GetHashCode ()
        {
            return ID.GetHashCode ();
        }


        public override CameraEventType? GetEventType ()
        {
            return CameraEventType.NNEvent;
        }


        public override string GetModuleName ()
        {
            return ModuleName;
        }

        public static List <Size> GetSupportedMaxImageSizes ()
        {
            return NNCameraModule.GetSupportedMaxImageSizes ();
        }

        /// <summary>
        /// The serializer calls this after it restores the fields; it works on the fields directly
        /// and bypasses the setters. A null group list becomes empty, and a zero precision or
        /// history size becomes its default, so a saved history size of 0 comes back as 5.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized (StreamingContext context)
        {
			if (_objectGroupTypes == null)
			{
				_objectGroupTypes = new List<NNObjectGroupType> ();
			}

			if (_trackPrecision == 0)
			{
				_trackPrecision = DEFAULT_TRACK_PRECISION;
			}

			if (_trackHistorySize == 0) 
			{ 
				_trackHistorySize = DEFAULT_TRACK_HISTORY_SIZE; 
			}
        }
    }
}
