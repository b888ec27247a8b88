/*
 * Configures a family of camera analytics modules that share detection settings through an
 * abstract base. PPEBaseCameraModule holds zones, tracking and detection tuning, bounds or resets
 * values in its setters, and repairs missing fields after deserialization; each concrete module
 * adds a fixed ID, event type and localized name, and two add one setting of their own. Each Clone
 * calls its own copy constructor, which chains into the base one, and Equals likewise adds
 * subclass fields to the base comparison. GetHashCode returns only the module ID, so a module's
 * hash stays the same while its settings change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.Serialization;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS {
	#region PPEWeaponCameraModule

	/// <summary>
	/// Weapon module with no settings beyond the base; it reports PPEWeaponEvent.
	/// </summary>
	[Serializable]
	public class PPEWeaponCameraModule : PPEBaseCameraModule
	{
		/// <summary>
		/// ModuleName reads the resource on each access, so it follows the current UI culture.
		/// </summary>
		public static string ModuleName => Resources.PPEWeaponCameraModule_ModuleName;

		public static readonly Guid ModuleID = new Guid("{76226FA2-0A65-4ABC-AB46-3487469E5177}");
		public static readonly Version MinimumVersion = new Version(2, 0, 12, 134);
		public override Guid ID => ModuleID;
		public override bool IsServerAnalytics => true;
		public override bool IsIndexable => true;

		const int DEFAULT_AUTO_ALARM_SECONDS = 0;

		public PPEWeaponCameraModule()
		{
		}

		public PPEWeaponCameraModule(PPEWeaponCameraModule config)
			: base(config)
		{
		}

		public override object Clone()
		{
			return new PPEWeaponCameraModule(this);
		}

		public override bool Equals(object obj)
		{
			PPEWeaponCameraModule castedObj = obj as PPEWeaponCameraModule;
			// obj must be a PPEWeaponCameraModule; the base then compares every shared setting.
			return castedObj != null && base.Equals(castedObj);
		}

		public override int GetHashCode()
		{
			// Every instance of this module hashes to the same value, consistent with Equals since
			// equal modules share the ID.
			return ID.GetHashCode();
		}

		public override CameraEventType? GetEventType()
		{
			return CameraEventType.PPEWeaponEvent;
		}

		public override string GetModuleName()
		{
			return ModuleName;
		}
	}

	#endregion

	#region PPEDangerAreaCameraModule

	/// <summary>
	/// Danger-area module; identical to the weapon module apart from its ID, version, name and
	/// PPEDangerAreaEvent.
	/// </summary>
	[Serializable]
	public class PPEDangerAreaCameraModule : PPEBaseCameraModule
	{
		public static string ModuleName => Resources.PPEDangerAreaCameraModule_ModuleName;

		public static readonly Guid ModuleID = new Guid("{4C2E2B87-50FC-42B1-8D54-8A7A884C937B}");
		public static readonly Version MinimumVersion = new Version(2, 0, 12, 133);
		public override Guid ID => ModuleID;
		public override bool IsServerAnalytics => true;
		public override bool IsIndexable => true;

		public PPEDangerAreaCameraModule()
		{
		}

		public PPEDangerAreaCameraModule(PPEDangerAreaCameraModule config)
			: base(config)
		{
		}

		public override object Clone()
		{
			return new PPEDangerAreaCameraModule(this);
		}

		public override bool Equals(object obj)
		{
			PPEDangerAreaCameraModule castedObj = obj as PPEDangerAreaCameraModule;
			return castedObj != null && base.Equals(castedObj);
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		public override CameraEventType? GetEventType()
		{
			return CameraEventType.PPEDangerAreaEvent;
		}

		public override string GetModuleName()
		{
			return ModuleName;
		}
	}

	#endregion

	#region PPEBaseCameraModule

	/// <summary>
	/// Shared settings for the concrete modules; a new instance starts with auto alarm on after 30
	/// seconds and one default control zone.
	/// </summary>
	[Serializable]
	public abstract class PPEBaseCameraModule : CameraModule
	{
		/// <summary>
		/// Public, static and writable, so one assignment changes them for every module.
		/// </summary>
		public static string MainServiceName = "PPEModuleService";
		public static string NetworkServiceName = "PPEModuleNetworkService";
		private const int DEFAULT_AUTO_ALARM_SEC = 30;
		private const float DEFAULT_INTERSECTION_UNION = 0.5f;
		private const int DEFAULT_HISTORY_SIZE = 7;
		private const float DEFAULT_DETECTION_THRESHOLD = 0.5f;
		private const int MIN_AVERAGING_VALUE = 1;
		private const int MAX_AVERAGING_VALUE = 100;
		private const int DEFAULT_AVERAGING_HISTORY_SIZE = 3;
		private const int DEFAULT_AVERAGING_THRESHOLD = 2;
		/// <summary>
		/// Both default to 0 because they have no initializer; MaxImageWidth 0 matches
		/// DefaultMaxImageWidth.
		/// </summary>
		private int _detectionPeriodMs;
		private int _maxImageWidth;

		public const int DefaultMaxImageWidth = 0;

		public List<PPEControlZone> Zones
		{
			get { return _zones; }
			set { _zones = value ?? new List<PPEControlZone>(); }
		}

		public PPETrackingType TrackingType { get; set; }

		public float IntersectionUnion
		{
			get { return _intersectionUnion; }
			// Out-of-range values are replaced rather than clamped: 1.2 becomes 0.5 while 0.8 is
			// kept.
			set { _intersectionUnion = value < 0 || value > 1 ? DEFAULT_INTERSECTION_UNION : value; }
		}

		public int HistorySize
		{
			get { return _historySize; }
			// LimitToRange bounds the history between MIN_AVERAGING_VALUE and MAX_AVERAGING_VALUE,
			// 1 and 100.
			set { _historySize = value.LimitToRange(MIN_AVERAGING_VALUE, MAX_AVERAGING_VALUE); }
		}

		public float DetectionThreshold
		{
			get { return _detectionThreshold; }
			// Bounded to 0.01..1, so zero cannot be set here; OnDeserialized handles a zero read
			// from old data.
			set { _detectionThreshold = value.LimitToRange(0.01f, 1f); }
		}

		public int DetectionPeriodMs
		{
			get { return _detectionPeriodMs; }
			// Bounded to 0..300000 ms, at most five minutes.
			set { _detectionPeriodMs = value.LimitToRange(0, 300000); }
		}

		public RectangleF DetectionZone
		{
			get { return _detectionZone; }
			set { _detectionZone = value; }
		}

		public List<PPEClassificationThreshold> ClassificationThresholds
		{
			get { return _classificationThresholds; }
			set { _classificationThresholds = value ?? new List<PPEClassificationThreshold>(); }
		}

		public int MaxImageWidth
		{
			get { return _maxImageWidth; }
			// Bounded to 0..1920, the widest entry in GetSupportedMaxImageSizes; 0 pairs there
			// with height 0.
			set { _maxImageWidth = value.LimitToRange(0, 1920); }
		}

		/// <summary>
		/// Still bounded, copied and compared like the current settings although marked obsolete.
		/// </summary>
		[Obsolete]
		public int AveragingHistorySize
		{
			get { return _averagingHistorySize; }
			set { _averagingHistorySize = value.LimitToRange(MIN_AVERAGING_VALUE, MAX_AVERAGING_VALUE); }
		}

		[Obsolete]
		public int AveragingThreshold
		{
			get { return _averagingThreshold; }
			set { _averagingThreshold = value.LimitToRange(MIN_AVERAGING_VALUE, MAX_AVERAGING_VALUE); }
		}

		public PPEAnchorPoint AnchorPoint { get; set; }

		private List<PPEControlZone> _zones = new List<PPEControlZone>();
		private float _intersectionUnion = DEFAULT_INTERSECTION_UNION;
		private int _historySize = DEFAULT_HISTORY_SIZE;
		private float _detectionThreshold = DEFAULT_DETECTION_THRESHOLD;
		private List<PPEClassificationThreshold> _classificationThresholds = new List<PPEClassificationThreshold>();
		/// <summary>
		/// The default zone spans 0..100 on both axes.
		/// </summary>
		private RectangleF _detectionZone = new RectangleF(0, 0, 100, 100);
		private int _averagingHistorySize = DEFAULT_AVERAGING_HISTORY_SIZE;
		private int _averagingThreshold = DEFAULT_AVERAGING_THRESHOLD;

		/// <summary>
		/// Runs only for new instances, not for copies, so a copied module has exactly the source's
		/// zones rather than an extra default one.
		/// </summary>
		public PPEBaseCameraModule()
		{
			AutoAlarm = true;
			AutoAlarmSeconds = DEFAULT_AUTO_ALARM_SEC;
			Zones.Add(new PPEControlZone { Index = 1, Points = PPEControlZone.GetDefaultPolygonPoints() });
		}

		/// <summary>
		/// Assigns through the property setters, so the bounds apply again; lists go through
		/// CloneAllItems, while DetectionZone, a struct, is copied by value.
		/// </summary>
		public PPEBaseCameraModule(PPEBaseCameraModule config)
			: base(config)
		{
			Zones = config.Zones.CloneAllItems();
			TrackingType = config.TrackingType;
			IntersectionUnion = config.IntersectionUnion;
			HistorySize = config.HistorySize;
			DetectionThreshold = config.DetectionThreshold;
			DetectionPeriodMs = config.DetectionPeriodMs;
			DetectionZone = config.DetectionZone;
			ClassificationThresholds = config.ClassificationThresholds.CloneAllItems();
			MaxImageWidth = config.MaxImageWidth;
			AveragingHistorySize = config.AveragingHistorySize;
			AveragingThreshold = config.AveragingThreshold;
			AnchorPoint = config.AnchorPoint;
		}

		public override bool Equals(object obj)
		{
			PPEBaseCameraModule castedObj = obj as PPEBaseCameraModule;
			// Floats are compared exactly, so values differing only by rounding make modules
			// unequal; list settings compare item by item.
			return castedObj != null && base.Equals(castedObj) && Zones.AreItemsEqual(castedObj.Zones)
				&& TrackingType == castedObj.TrackingType && IntersectionUnion == castedObj.IntersectionUnion
				&& HistorySize == castedObj.HistorySize && DetectionThreshold == castedObj.DetectionThreshold
				&& DetectionPeriodMs == castedObj.DetectionPeriodMs && DetectionZone == castedObj.DetectionZone
				&& ClassificationThresholds.AreItemsEqual(castedObj.ClassificationThresholds)
				&& MaxImageWidth == castedObj.MaxImageWidth && AveragingHistorySize == castedObj.AveragingHistorySize
				&& AveragingThreshold == castedObj.AveragingThreshold && AnchorPoint == castedObj.AnchorPoint;
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		/// <summary>
		/// Pairs widths and heights by index: 800x600, 960x540, 1024x768, 1280x720, 1600x1200,
		/// 1920x1080 and finally 0x0, seven sizes, in a new list on each call.
		/// </summary>
		public static List<Size> GetSupportedMaxImageSizes()
		{
			var possibleMaxWidths = new[] { 800, 960, 1024, 1280, 1600, 1920, 0 };
			var possibleMaxHeights = new[] { 600, 540, 768, 720, 1200, 1080, 0 };
			var m = new List<Size>();
			for (var i = 0; i < Math.Min(possibleMaxWidths.Length, possibleMaxHeights.Length); i++)
			{
				m.Add(new Size(possibleMaxWidths[i], possibleMaxHeights[i]));
			}
			return m;
		}

		/// <summary>
		/// Serializer-based deserialization of this [Serializable] type skips constructors and
		/// field initializers, so fields absent from the data arrive as null or zero and are reset
		/// here to the same defaults the initializers use.
		/// </summary>
		[OnDeserialized]
		[SuppressMessage("ReSharper", "UnusedMember.Local")]
		[SuppressMessage("ReSharper", "UnusedParameter.Local")]
		private void OnDeserialized(StreamingContext context)
		{
			// These properties weren't present in the serialized data in the earlier versions
			// of the class, so they may be null if a newly created class were deserialized.
			if (_classificationThresholds == null)
			{
				_classificationThresholds = new List<PPEClassificationThreshold>();
			}
			if (_zones == null)
			{
				_zones = new List<PPEControlZone>();
			}
			// A value under 1, such as the 0 left by missing data, is restored to its default.
			if (_averagingHistorySize < MIN_AVERAGING_VALUE)
			{
				_averagingHistorySize = DEFAULT_AVERAGING_HISTORY_SIZE;
			}
			if (_averagingThreshold < MIN_AVERAGING_VALUE)
			{
				_averagingThreshold = DEFAULT_AVERAGING_THRESHOLD;
			}
			// Zero is outside the setter's 0.01..1 range, so it is read as missing data.
			if (_detectionThreshold == 0)
			{
				_detectionThreshold = DEFAULT_DETECTION_THRESHOLD;
			}
		}
	}

	#endregion

	#region PPECameraModule

	/// <summary>
	/// Main PPE module; adds NetworkType to the base settings, copying and comparing it as well.
	/// </summary>
	[Serializable]
	public class PPECameraModule : PPEBaseCameraModule
	{
		public static string ModuleName => Resources.PPECameraModule_ModuleName;

		public static readonly Guid ModuleID = new Guid("{A11376D7-C17F-4850-B16B-399858A84863}");
		public static readonly Guid EquipmentSubModuleID = new Guid("{42E83C4D-FD99-47D9-81FF-3131DBF167FB}");
		public static readonly Guid EquipmentCountSubModuleID = new Guid("{85E8C750-7063-444F-ABE5-A284B0A2182E}");
		public static readonly Guid PersonalSubModuleID = new Guid("{E1C71CC6-2CB0-4964-9729-299F562A75B7}");
		public static readonly Guid ControlZoneSubModuleID = new Guid("{180844E7-9C01-4CC0-AB00-56DE3A650FEC}");
		public static readonly Guid CorrectEquipmentSubModuleID = new Guid("{D4027B2A-65DA-425F-A4F1-EEA2AA2ADC75}");
		public static readonly Version MinimumVersion = new Version(2, 0, 12, 133);
		public override Guid ID => ModuleID;
		public override bool IsServerAnalytics => true;
		public override bool IsIndexable => true;

		public PPENetworkType NetworkType { get; set; }

		public PPECameraModule()
		{

		}

		public PPECameraModule(PPECameraModule config) : base(config)
		{
			NetworkType = config.NetworkType;
		}

		public override object Clone()
		{
			return new PPECameraModule(this);
		}

		public override bool Equals(object obj)
		{
			PPECameraModule castedObj = obj as PPECameraModule;
			return castedObj != null && base.Equals(castedObj) && NetworkType == castedObj.NetworkType;
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}


		public override CameraEventType? GetEventType()
		{
			return CameraEventType.PPEEvent;
		}

		public override string GetModuleName()
		{
			return ModuleName;
		}

	}
	#endregion

	#region PPEStaffControlCameraModule

	/// <summary>
	/// Staff-control module; adds an inactivity period and always reports alarms at Notification
	/// level.
	/// </summary>
	[Serializable]
	public class PPEStaffControlCameraModule : PPEBaseCameraModule
	{
		public static string ModuleName => Resources.PPEStaffControlCameraModule_ModuleName;

		public static readonly Guid ModuleID = new Guid("{20481D1F-F733-4119-B058-E0300D3D098B}");
		public static readonly Version MinimumVersion = new Version(2, 0, 12, 133);
		public override Guid ID => ModuleID;
		public override bool IsServerAnalytics => true;
		public override bool IsIndexable => true;

		public int InactivitySeconds
		{
			get { return _inactivitySeconds; }
			// Values of 10 or less become 10: 5 gives 10, 11 stays 11; the default is 300.
			set { _inactivitySeconds = value > 10 ? value : 10; }
		}

		private int _inactivitySeconds = 300;

		/// <summary>
		/// The base constructor has already set AutoAlarmSeconds to 30; this overrides it to 0
		/// while keeping auto alarm on.
		/// </summary>
		public PPEStaffControlCameraModule()
		{
			AutoAlarm = true;
			AutoAlarmSeconds = 0;
		}

		public PPEStaffControlCameraModule(PPEStaffControlCameraModule config) : base(config)
		{
			InactivitySeconds = config.InactivitySeconds;
		}

		public override object Clone()
		{
			return new PPEStaffControlCameraModule(this);
		}

		public override bool Equals(object obj)
		{
			PPEStaffControlCameraModule castedObj = obj as PPEStaffControlCameraModule;
			return castedObj != null && base.Equals(castedObj) && InactivitySeconds == castedObj.InactivitySeconds;
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		public override CameraEventType? GetEventType()
		{
			return CameraEventType.PPEStaffControlEvent;
		}

		public override string GetModuleName()
		{
			return ModuleName;
		}

        /// <summary>
        /// The event info is ignored; every staff-control event is a notification.
        /// </summary>
        public override CameraAlarmLevel GetAlarmLevel(CameraEventInfo info)
        {
            return CameraAlarmLevel.Notification;
        }
	}
	#endregion
}
