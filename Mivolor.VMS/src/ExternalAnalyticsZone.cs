/*
 * Describes one analytics zone: an index, a description, an active flag, an ARGB color and a
 * contour of points given in percent of the frame. It supports copying, cloning and field-by-field
 * equality. Static helpers build the standard contours: an inset rectangle, the full frame and a
 * horizontal line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Mivolor.VMS
{
    /// <summary>
    /// Polygon zone of external module. Zone's coordinates are in percents.
    /// </summary>
    [Serializable]
    public class ExternalAnalyticsZone : ICloneable
    {
        /// <summary>
        /// Index of zone.
        /// </summary>
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// Description of zone.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value ?? string.Empty; }
        }

        /// <summary>
        /// Is zone active?
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        /// <summary>
        /// Contour of zone.
        /// </summary>
        public List<PointF> Points
        {
            get { return _points; }
            // Null becomes an empty list, so Equals and the copy constructor can call list methods
            // on Points without a null check.
            set { _points = value ?? new List<PointF>(); }
        }

        /// <summary>
        /// Color of zone.
        /// </summary>
        public int ColorArgb
        {
            get { return _colorArgb; }
            set { _colorArgb = value; }
        }


        // ===========================================================================================

        int _index;
        string _description = string.Empty;
        bool _isActive;
        List<PointF> _points = new List<PointF>();
        int _colorArgb;


        // ===========================================================================================

        public ExternalAnalyticsZone()
        {
        }

        public ExternalAnalyticsZone(ExternalAnalyticsZone zone)
        {
            if (zone == null)
                throw new ArgumentNullException();

            Index = zone.Index;
            Description = zone.Description;
            IsActive = zone.IsActive;
            // The list comes from CreateItemsCopy and passes through the setter, so a null result
            // becomes an empty list.
            Points = zone.Points.CreateItemsCopy();
            ColorArgb = zone.ColorArgb;
        }

        /// <summary>
        /// Virtual so that a derived zone can return an instance of its own type.
        /// </summary>
        public virtual object Clone()
        {
            return new ExternalAnalyticsZone(this);
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;

            // Because of the exact type check, a derived zone never equals a base zone, even with
            // identical fields.
            if (obj == null || GetType() != obj.GetType())
                return false;

            ExternalAnalyticsZone eItem = (ExternalAnalyticsZone)obj;
            return Index == eItem.Index &&
                Description == eItem.Description &&
                IsActive == eItem.IsActive &&
                Points.AreItemsEqual(eItem.Points) &&
                ColorArgb == eItem.ColorArgb;
        }

        public override int GetHashCode()
        {
            // The hash is the Index alone, so zones with the same Index but different contours
            // share a hash. Index must not change while a zone is held in a hashed collection.
            return Index;
        }

        public static List<PointF> GetDefaultPolygonPoints()
        {
            // A rectangle inset 5 percent from each frame edge, with corners listed top-left,
            // top-right, bottom-right, bottom-left. Each call builds a new list, so callers may
            // edit it.
            return new List<PointF>()
            {
                new PointF(5, 5), new PointF(95, 5), new PointF(95, 95), new PointF(5, 95)
            };
        }

        public static List<PointF> GetEntireZonePolygonPoints()
        {
            // Covers the whole frame, from 0 to 100 percent on both axes.
            return new List<PointF>()
            {
                new PointF(0, 0), new PointF(100, 0), new PointF(100, 100), new PointF(0, 100)
            };
        }

        public static List<PointF> GetDefaultLinePoints()
        {
            // Two points forming a horizontal line across the middle of the frame, at 50 percent
            // height, from 5 to 95 percent width.
            return new List<PointF>()
            {
                new PointF(5, 50), new PointF(95, 50)
            };
        }
    }
}
