/*
 * Pairs a floating-point rectangle with a 64-bit hash as a serializable value; Equals and both
 * operators require Rect and Hash to match.
 */
using System;
using System.Drawing;

namespace Mivolor.VMS
{
    [Serializable]
    public struct CameraMotionRect
    {
        public RectangleF Rect;
        public ulong Hash;

        public CameraMotionRect(RectangleF rect, ulong hash = 0)
        {
            Rect = rect;
            Hash = hash;
        }

        public override bool Equals(object obj)
        {
            // Rejecting null and other types first keeps the unboxing cast below from throwing.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            var item = (CameraMotionRect)obj;
            return Rect == item.Rect && Hash == item.Hash;
        }

        public override int GetHashCode()
        {
            // Rect is left out, so rectangles sharing a hash collide, yet equal values still hash
            // alike.
            return Hash.GetHashCode();
        }

        public static bool operator ==(CameraMotionRect rect1, CameraMotionRect rect2)
        {
            return rect1.Hash == rect2.Hash && rect1.Rect == rect2.Rect;
        }

        public static bool operator !=(CameraMotionRect rect1, CameraMotionRect rect2)
        {
            return rect1.Hash != rect2.Hash || rect1.Rect != rect2.Rect;
        }
    }
}
