/*
 * Camera module for a fisheye camera with a single Radius setting. It reports no event type and is
 * neither server analytics nor indexable. Copying, cloning and equality add Radius to the
 * CameraModule base.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public class FishEyeCameraModule : CameraModule
	{
		public static readonly Guid ModuleID = new Guid("{15744EDD-FDDA-47ED-B89F-AFB731DB3C07}");

		public override Guid ID
		{
			get { return ModuleID; }
		}

		public static string ModuleName
		{
			get { return Properties.Resources.FishEyeCameraModule_ModuleName; }
		}

		public override bool IsServerAnalytics
		{
			get { return false; }
		}

		public override bool IsIndexable
		{
			get { return false; }
		}

		private float _radius = 50.0f;

		public float Radius
		{
			get { return _radius; }
			// Values pass through LimitToRange with bounds 0 and 50; the default is 50.
			set { _radius = value.LimitToRange(0.0f, 50.0f); }
		}

		public FishEyeCameraModule()
		{
		}

		public FishEyeCameraModule(FishEyeCameraModule module)
			: base(module)
		{
			Radius = module.Radius;
		}

		public override object Clone()
		{
			return new FishEyeCameraModule(this);
		}

		public override bool Equals(object obj)
		{
			var other = obj as FishEyeCameraModule;

			// The as cast comes before the base comparison, so a null or a different module type
			// yields false.
			return
				other != null &&
				base.Equals(other) &&
				Radius == other.Radius;
		}

		public override int GetHashCode()
		{
			// The hash comes from the fixed ModuleID, so every instance shares it, which agrees
			// with Equals.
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
