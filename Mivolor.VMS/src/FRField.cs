/*
 * A named field object with no data of its own: equality defers to the base class, hashing uses
 * ID, and cloning goes through the copy constructor, which copies the base state.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class FRField : NamedObject
    {
        public FRField()
        {
        }

        public FRField(FRField field)
            : base(field)
        {
        }

        public override bool Equals(object obj)
        {
            if (base.Equals(obj) == false)
                return false;
            return true;
        }

        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }

        public override object Clone()
        {
            return new FRField(this);
        }
    }
}
