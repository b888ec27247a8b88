namespace Mivolor.VMS
{
    public partial class Range<T>
    {
        /// <summary>
        /// Both bounds are inclusive, so a one-point range contains its own value.
        /// </summary>
        public bool ContainsValue(T value)
        {
            return Minimum.CompareTo(value) <= 0 && value.CompareTo(Maximum) <= 0;
        }
    }
}
