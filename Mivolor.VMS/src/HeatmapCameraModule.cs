/*
 * Camera module for server-side heatmaps with an optional exclusion mask. It reports no event type
 * and is not indexable. The copy constructor clones the mask so copies do not share it. Equals
 * compares the masks through the static object.Equals, which treats two null masks as equal.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public class HeatmapCameraModule : CameraModule
	{
		public static readonly Guid ModuleID = new Guid("{F545EB94-805F-490A-A033-BC186516F1A4}");

		public static readonly Version MinimumVersion = new Version(2, 0, 6, 96);

		private CameraMotionMask _exclusionMask;

		public static string ModuleName
		{
			get { return Properties.Resources.HeatmapCameraModule_ModuleName; }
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
			get { return false; }
		}

		public CameraMotionMask ExclusionMask
		{
			get { return _exclusionMask; }
			set { _exclusionMask = value; }
		}

		public HeatmapCameraModule()
		{
		}

		public HeatmapCameraModule(HeatmapCameraModule config)
			: base(config)
		{
			// A null mask stays null; otherwise the clone is cast back to CameraMotionMask.
			ExclusionMask = (CameraMotionMask)(config.ExclusionMask != null ? config.ExclusionMask.Clone() : null);
		}

		public override object Clone()
		{
			return new HeatmapCameraModule(this);
		}

		public override bool Equals(object obj)
		{
			var other = obj as HeatmapCameraModule;

			return
				other != null &&
				base.Equals(other) &&
				Equals(ExclusionMask, other.ExclusionMask);
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		public override CameraEventType? GetEventType()
		{
			return null;
		}

		public override string GetModuleName()
		{
			return ModuleName;
		}
	}
}
