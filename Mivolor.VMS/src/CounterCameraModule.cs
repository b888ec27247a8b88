/*
 * Configures a server-side counting analytics module for a camera: a segment given by two points,
 * an object size, a direction flag, an algorithm and a calculation type. The copy constructor
 * backs Clone, and Equals compares every one of these settings on top of the base comparison.
 * GetZone and SetZone convert between the two points and an axis-aligned rectangle.
 */
using System;
using System.Drawing;

namespace Mivolor.VMS
{
	[Serializable]
	public class CounterCameraModule : CameraModule
	{
		public override Guid ID
		{
			get { return ModuleID; }
		}

		public static readonly Guid ModuleID = new Guid("{15F184CB-E3D2-4141-B9CD-B22E1D6EA68C}");

		public static string ModuleName
		{
			get { return Properties.Resources.CounterCameraModule_ModuleName; }
		}

		public override bool IsServerAnalytics
		{
			get { return true; }
		}

		public override bool IsIndexable
		{
			get { return false; }
		}

		public CounterAlgorithm Algorithm { get; set; }

		public PointF FirstPoint { get; set; }

		public PointF SecondPoint { get; set; }

		public SizeF HumanSize { get; set; }

		public bool FirstIsEntrance { get; set; }

		public CounterCalculationType CalculationType { get; set; }

		public CounterCameraModule()
		{
			Algorithm = CounterAlgorithm.Alg1;
			FirstPoint = new PointF(10, 50);
			SecondPoint = new PointF(90, 50);
			HumanSize = new SizeF(20, 30);
			FirstIsEntrance = true;
			CalculationType = CounterCalculationType.InOut;
		}

		/// <summary>
		/// The cast selects the base copy constructor for the shared module settings; PointF and
		/// SizeF are structs, so the copy holds its own point and size values.
		/// </summary>
		public CounterCameraModule(CounterCameraModule config)
			: base((CameraModule)config)
		{
			Algorithm = config.Algorithm;
			FirstPoint = config.FirstPoint;
			SecondPoint = config.SecondPoint;
			HumanSize = config.HumanSize;
			FirstIsEntrance = config.FirstIsEntrance;
			CalculationType = config.CalculationType;
		}

		public override object Clone()
		{
			return new CounterCameraModule(this);
		}

		public override bool Equals(object obj)
		{
			var configObj = obj as CounterCameraModule;
			return (configObj != null) &&
				base.Equals(configObj) &&
				(Algorithm == configObj.Algorithm) &&
				(FirstPoint == configObj.FirstPoint) &&
				(SecondPoint == configObj.SecondPoint) &&
				(HumanSize == configObj.HumanSize) &&
				(FirstIsEntrance == configObj.FirstIsEntrance) &&
				(CalculationType == configObj.CalculationType);
		}

		/// <summary>
		/// Hashes only the module ID, which every instance shares, so configs that compare equal
		/// always hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		/// <summary>
		/// Normalizes the two points into a rectangle whatever their order, e.g. FirstPoint (90,50)
		/// and SecondPoint (10,50) give X=10, Y=50, Width=80, Height=0.
		/// </summary>
		public RectangleF GetZone()
		{
			return new RectangleF(
				Math.Min(FirstPoint.X, SecondPoint.X),
				Math.Min(FirstPoint.Y, SecondPoint.Y),
				Math.Max(FirstPoint.X, SecondPoint.X) - Math.Min(FirstPoint.X, SecondPoint.X),
				Math.Max(FirstPoint.Y, SecondPoint.Y) - Math.Min(FirstPoint.Y, SecondPoint.Y));
		}

		/// <summary>
		/// After this call FirstPoint is always the top-left and SecondPoint the bottom-right
		/// corner of zone, so any earlier point order is lost while FirstIsEntrance stays as it
		/// was.
		/// </summary>
		public void SetZone(RectangleF zone)
		{
			FirstPoint = new PointF(zone.Left, zone.Top);
			SecondPoint = new PointF(zone.Right, zone.Bottom);
		}

        public override CameraEventType? GetEventType()
        {
            return null; // event is a counter value.
        }

        public override string GetModuleName()
        {
            return ModuleName;
        }
    }
}
