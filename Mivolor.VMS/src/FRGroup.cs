/*
 * Represents a named face-recognition group with a display color and a PPE control flag. It
 * supports copying, cloning and field-by-field comparison.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Mivolor.VMS
{
    [Serializable]
    public class FRGroup : NamedObject
    {
        public Color Color { get; set; }

        public bool PPEControl { get; set; }

        public FRGroup()
        {
        }

        public FRGroup(FRGroup group)
            : base(group)
        {
            Color    = group.Color;
            PPEControl = group.PPEControl;
        }

        #region BaseObject

        public override bool Equals(object obj)
        {
            // Color and PPEControl are compared only after base.Equals succeeds.
            if (!base.Equals(obj))
                return false;
            var group = (FRGroup)obj;
            return 
                Color == group.Color &&
                PPEControl == group.PPEControl;
        }

        public override int GetHashCode()
        {
            // The hash depends on ID alone, not on Color or PPEControl.
            return ID.GetHashCode();
        }

        public override object Clone()
        {
            return new FRGroup(this);
        }

        #endregion
    }
}
