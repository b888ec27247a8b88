/*
 * Holds one analytics object: its ID, bounding rectangle and trajectory points, with cloning and
 * value equality.
 */
using System;
using System.Drawing;

namespace Mivolor.VMS
{
    [Serializable]
    public class VideoAnalyticsBlob : IObject, ICloneable
    {
        public Guid ID { get; set; }
        public RectangleF Rect { get; set; }
        public PointF[] TrajectoryPoints
        {
            get { return _trajectoryPoints; }
            // Null is replaced with an empty array, so Equals and the copy constructor can always
            // read the points.
            set { _trajectoryPoints = value ?? new PointF[0]; }
        }

        PointF[] _trajectoryPoints = new PointF[0];


        public VideoAnalyticsBlob()
        {
        }
        public VideoAnalyticsBlob(Guid id, RectangleF rect)
            : this(id, rect, new PointF[0])
        {
        }
        public VideoAnalyticsBlob(Guid id, RectangleF rect, PointF[] trajectoryPoints)
        {
            ID = id;
            Rect = rect;
            // This constructor keeps the given array as it is. The copy constructor passes the
            // points through CreateItemsCopy instead.
            TrajectoryPoints = trajectoryPoints;
        }
        public VideoAnalyticsBlob(VideoAnalyticsBlob blob)
        {
            if (blob == null ) throw new ArgumentNullException();

            ID = blob.ID;
            Rect = blob.Rect;

            TrajectoryPoints = blob.TrajectoryPoints.CreateItemsCopy();
        }


        public virtual object Clone()
        {
            return new VideoAnalyticsBlob(this);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;

            // The exact runtime types must match, so an instance of a derived class never equals a
            // plain VideoAnalyticsBlob.
            if (obj == null || GetType() != obj.GetType()) return false;

            var vab = (VideoAnalyticsBlob)obj;
            return Rect == vab.Rect &&
                   ID == vab.ID &&
                   TrajectoryPoints.AreItemsEqual(vab.TrajectoryPoints);
        }

        public override int GetHashCode()
        {
            // Only the ID is hashed. Equal blobs always have equal IDs, so their hash codes agree.
            return ID.GetHashCode();
        }
    }
}
