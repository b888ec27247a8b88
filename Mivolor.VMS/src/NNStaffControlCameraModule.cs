/*
 * Configuration of a server-side, indexable analytics module, identified by a fixed module ID. It
 * holds detection settings, an optional exclusion mask, an inactivity time, a mode and a list of
 * zones. Property setters clamp or replace out-of-range values. The copy constructor assigns
 * through those setters and gives the copy its own mask and zone list. Equals compares every
 * setting plus the base state, and every event is reported at Notification level.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	[Serializable]
	public class NNStaffControlCameraModule : CameraModule
	{
		public static readonly Guid ModuleID = new Guid("{C7A39EF9-CF6B-4892-90ED-8D385874A555}");
		public static readonly Version MinimumVersion = new Version(2, 5, 9, 105);

		private const float DEFAULT_DETECTION_THRESHOLD = 0.5f;

		public static string ModuleName
		{
			get { return Resources.NNStaffControlCameraModule_ModuleName; }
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
		
		public float DetectionThreshold
		{
			get { return _detectionThreshold; }
			// Values outside 0..1 are reset to 0.5 rather than clamped. For example, 1.2 becomes
			// 0.5, while 1.0 is kept.
			set { _detectionThreshold = (value < 0 || value > 1) ? DEFAULT_DETECTION_THRESHOLD : value; }
		}

		public int DetectionPeriodMs
		{
			get { return _detectionPeriodMs; }
			set { _detectionPeriodMs = value.LimitToRange(0, 300000); }
		}

		public int MaxImageWidth {
			get { return _maxImageWidth; }
			set { _maxImageWidth = value.LimitToRange(0, 1920); }
		}

		public CameraMotionMask ExclusionMask {
			get { return _exclusionMask; }
			set { _exclusionMask = value;}
		}

		public int InactivitySeconds {
			get { return _inactivitySeconds; }
			// Values of 10 or less become 10; for example, 5 gives 10 and 11 is kept.
			set { _inactivitySeconds = value > 10 ? value : 10; }
		}

		public NNStaffControlMode Mode {
			get { return _mode; }
			set { _mode = value; }
		}

		public List<NNZone> Zones {
			get { return _zones; }
			// Null becomes an empty list, so Zones is never null. The copy constructor and Equals
			// both call methods on it without a null check.
			set { _zones = value ?? new List<NNZone>(); }
		}

		#region Private Fields

		#region Defaults
		private int _inactivitySeconds = 300;
		
		private float _detectionThreshold = DEFAULT_DETECTION_THRESHOLD;
		private int _detectionPeriodMs = 200;

		public const int DefaultMaxImageWidth = 640;
		private int _maxImageWidth = DefaultMaxImageWidth;
		/// <summary>
		/// The mask starts as null; the copy constructor and Equals both handle null.
		/// </summary>
		private CameraMotionMask _exclusionMask;

		private NNStaffControlMode _mode = NNStaffControlMode.PeopleAlg2;

		private List<NNZone> _zones = new List<NNZone>();
		#endregion

		#endregion

		public NNStaffControlCameraModule()
		{
			// New modules start with AutoAlarm on and AutoAlarmSeconds at 0.
			AutoAlarm = true;
			AutoAlarmSeconds = 0;
		}

		public NNStaffControlCameraModule(NNStaffControlCameraModule config)
			: base(config)
		{
			// Values are assigned through the properties, so the same range rules apply to a copy.
			DetectionThreshold = config.DetectionThreshold;
			DetectionPeriodMs = config.DetectionPeriodMs;
			MaxImageWidth = config.MaxImageWidth;
			// The mask is cloned when present, so the copy does not share it with the source.
			ExclusionMask = (CameraMotionMask)(config.ExclusionMask != null ? config.ExclusionMask.Clone() : null);
			InactivitySeconds = config.InactivitySeconds;
			Mode = config.Mode;
			// The zone list is built with CloneAllItems rather than shared with the source.
			Zones = config.Zones.CloneAllItems(); 
		}

		public override object Clone()
		{
			return new NNStaffControlCameraModule(this);
		}

		public override bool Equals(object obj)
		{
			NNStaffControlCameraModule config = obj as NNStaffControlCameraModule;
			if (config == null)
				return false;
			return base.Equals(config)
				&& DetectionThreshold == config.DetectionThreshold
				&& DetectionPeriodMs == config.DetectionPeriodMs
				&& MaxImageWidth == config.MaxImageWidth
				&& object.Equals(ExclusionMask, config.ExclusionMask)
				&& InactivitySeconds == config.InactivitySeconds
				&& Mode == config.Mode
				&& Zones.AreItemsEqual(config.Zones);
		}

		public override int GetHashCode()
		{
			// Only the constant module ID is hashed, so every instance of this type has the same
			// hash. This is still consistent with Equals.
			return ID.GetHashCode();
		}

		public override CameraEventType? GetEventType()
		{
			return CameraEventType.NNStaffControlEvent;
		}

		public override string GetModuleName()
		{
			return ModuleName;
		}

		public override CameraAlarmLevel GetAlarmLevel(CameraEventInfo info)
		{
			// The level is Notification whatever the event info holds.
			return CameraAlarmLevel.Notification;
		}

		public static List<Size> GetSupportedMaxImageSizes()
		{
			return NNCameraModule.GetSupportedMaxImageSizes();
		}
	}
}
