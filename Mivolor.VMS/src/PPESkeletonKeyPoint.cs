/*
 * Represents one skeleton key point with its type, coordinates and visibility values, and supports
 * value equality and copying.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class PPESkeletonKeyPoint : ICloneable
    {
        public float X { get; set; }

        public float Y;
        public float Visibility;
        public bool IsVisible;
        public PPESkeletonKeyPointType Type { get; set; }

        public PPESkeletonKeyPoint()
        {
        }

        public PPESkeletonKeyPoint(PPESkeletonKeyPoint point)
        {
            if (point == null)
                throw new ArgumentNullException();

            Type = point.Type;
            X = point.X;
            Y = point.Y;
            Visibility = point.Visibility;
            IsVisible = point.IsVisible;
        }


        public object Clone()
        {
            return new PPESkeletonKeyPoint(this);
        }


        public override bool Equals(object obj)
        {
            // The same reference is equal. Otherwise the runtime types must match exactly, so a
            // subclass instance never equals a base instance.
            if (this == obj)
            {
                return true;
            }

            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            var p = (PPESkeletonKeyPoint)obj;
            // Floats are compared exactly, so even tiny coordinate differences make two points
            // unequal.
            return Type == p.Type &&
                   X == p.X &&
                   Y == p.Y &&
                   Visibility == p.Visibility &&
                   IsVisible == p.IsVisible;
        }

        public override int GetHashCode()
        {
            // Hashes by Type only, which stays consistent with Equals because equal points always
            // share a Type.
            return Type.GetHashCode();
        }
    }
}
