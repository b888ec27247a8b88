using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// One mapping of the active dome module (ActiveDomeCameraModule.Mappings), cloned and
	/// compared with the module. It carries no data of its own, so two mappings are equal when
	/// they are of the same type.
	/// </summary>
	[Serializable]
	public class ActiveDomeMapping : ICloneable
	{
		public ActiveDomeMapping()
		{
		}

		public object Clone()
		{
			return new ActiveDomeMapping();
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
