using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// One zone of the inactivity module (InactivityCameraModule.Zones), cloned and compared with
	/// the module. It carries no data of its own, so two zones are equal when they are of the
	/// same type.
	/// </summary>
	[Serializable]
	public class InactivityZone : ICloneable
	{
		public InactivityZone()
		{
		}

		public object Clone()
		{
			return new InactivityZone();
		}

		public override bool Equals(object obj)
		{
			return obj != null && GetType() == obj.GetType();
		}

		public override int GetHashCode()
		{
			return GetType().GetHashCode();
		}
	}
}
