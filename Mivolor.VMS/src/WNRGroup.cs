/*
 * Named group of plate owners with a display color. Equality adds the color to the NamedObject
 * comparison, while the hash uses only ID.
 */
using System;
using System.Drawing;

namespace Mivolor.VMS
{
	[Serializable]
    public class WNRGroup : NamedObject
	{
		public Color Color { get; set; }

		public WNRGroup()
		{
		}

		public WNRGroup(WNRGroup group)
			: base(group)
		{
			// Color is a struct, so the copy holds its own value.
			Color = group.Color;
		}
		
		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;

			var other = (WNRGroup)obj;

			return
				Color == other.Color;
		}

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

		public override object Clone()
		{
			return new WNRGroup(this);
		}
	}
}
