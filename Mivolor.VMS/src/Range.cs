using System;

namespace Mivolor.VMS
{
    [Serializable]
    public partial class Range<T> : ICloneable where T : IComparable<T>
    {
        public T Minimum
        {
            get;
            set;
        }

        public T Maximum
        {
            get;
            set;
        }

        public Range()
        {
        }

        public Range(T minimum, T maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public virtual object Clone()
        {
            return new Range<T>(Minimum, Maximum);
        }

        public override string ToString()
        {
            return String.Format("[{0} - {1}]", Minimum, Maximum);
        }

        /// <summary>
        /// Equal bounds count as valid, because a one-point range is allowed.
        /// </summary>
        public bool IsValid()
        {
            return Minimum.CompareTo(Maximum) <= 0;
        }

        /// <summary>
        /// True when this range lies wholly within the given one; false when either range is
        /// inverted.
        /// </summary>
        public bool IsInsideRange(Range<T> range)
        {
            return IsValid() && range.IsValid() && range.ContainsValue(Minimum) && range.ContainsValue(Maximum);
        }

        public bool ContainsRange(Range<T> range)
        {
            return IsValid() && range.IsValid() && ContainsValue(range.Minimum) && ContainsValue(range.Maximum);
        }
    }
}
