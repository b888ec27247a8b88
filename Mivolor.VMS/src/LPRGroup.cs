/*
 * Named plate group with a display color. Copying, equality and hashing build on NamedObject and
 * add only Color.
 */
using System;
using System.Drawing;

namespace Mivolor.VMS
{
    [Serializable]
    public class LPRGroup : NamedObject
    {
        public Color Color { get; set; }

        public LPRGroup()
        {
        }

        public LPRGroup(LPRGroup group): base(group)
        {
            Color = group.Color;
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            var group = (LPRGroup)obj;

            // Color's == also compares named state, so Color.Red differs from Color.FromArgb(255,
            // 0, 0).
            return Color == group.Color;
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override object Clone()
        {
            return new LPRGroup(this);
        }
    }
}
