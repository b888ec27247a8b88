/*
 * Defines a presence zone built on NNZone, with a list of points and an inactivity time in
 * milliseconds. Copying runs the base copy constructor, then copies the point list so the clone
 * does not share it. Equals extends the base comparison with the points and the inactivity time.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	[Serializable]
	public class NNZonePresence : NNZone
	{
		private List<System.Drawing.PointF> _points = new List<System.Drawing.PointF>();
		private int _inactivityMs = 2000;

		public List<System.Drawing.PointF> Points
		{
			get { return _points; }
			set { _points = value != null ? value : new List<System.Drawing.PointF>(); }
		}

		public int InactivityMs
		{
			get { return _inactivityMs; }
			// The value is clamped to 0..3,600,000 ms, which is at most one hour; for example,
			// 5,000,000 is stored as 3,600,000. The default is 2000.
			set { _inactivityMs = value.LimitToRange(0, 3600000); }
		}

		public NNZonePresence() { }

		public NNZonePresence(NNZonePresence zone)
			: base(zone)
		{
			Points = zone.Points.CreateItemsCopy();
			InactivityMs = zone.InactivityMs;
		}

		public override object Clone()
		{
			return new NNZonePresence(this);
		}

		public override string GetTypeDescription()
		{
			return Properties.Resources.NNZonePresence_Description;
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;

			NNZonePresence zone = (NNZonePresence)obj;
			return
				Points.AreItemsEqual(zone.Points) &&
				InactivityMs == zone.InactivityMs;
		}

		public override int GetHashCode()
		{
			// The hash is left to the base class; objects that are equal here have already passed
			// base.Equals.
			return base.GetHashCode();
		}
	}
}
