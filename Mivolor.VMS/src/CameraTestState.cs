/*
 * Holds one camera test measurement: camera, source flag, time, data type and numeric value. The
 * copy constructor, used by Clone, copies every field, and since all are value types the copy is
 * independent.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public class CameraTestState : System.ICloneable
	{
		public Guid CameraID { get; set; }

		public bool BaseSource { get; set; }

		public DateTime Time { get; set; }

		public CameraTestDataType Type { get; set; }

		public double Value { get; set; }

		public CameraTestState() { }

		public CameraTestState(CameraTestState state)
		{
			if (state == null) throw new ArgumentNullException(); // state is null

			CameraID = state.CameraID;
			BaseSource = state.BaseSource;
			Time = state.Time;
			Type = state.Type;
			Value = state.Value;
		}

		public virtual object Clone()
		{
			return new CameraTestState(this);
		}
	}
}
