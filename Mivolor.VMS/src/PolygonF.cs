/*
 * Stores a polygon as a PointF array that is never null, because the field initializer and the
 * setter both fall back to an empty array.
 */
using System;
using CollectionExtensions	= Mivolor.VMS.CollectionExtensions;
using System.Drawing;

namespace Mivolor.VMS
{
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(true)]
	public class PolygonF : ICloneable
	{
		public PointF[]		Points
		{
			get { return _points;		}
			set { _points	= value ?? new PointF[0]; }
		}

		public PolygonF()	{}

		public PolygonF(PolygonF polygon)
		{
			if (polygon == null)
			{
				throw new ArgumentNullException();
			}
			Points	= polygon.Points.CreateItemsCopy<PointF>();
		}
		
		public PolygonF(params PointF[] points)
		{
			if (points != null)
			{
				Points	= new PointF[points.Length];
				// Copying keeps later edits to the caller's array out of this polygon; a null
				// argument leaves the array empty.
				Array.Copy(points, Points, points.Length);
			}
		}

		public PolygonF(RectangleF rect)
		{
			// Corners run top-left, top-right, bottom-right, bottom-left, so a 10×5 rectangle at
			// the origin gives (0,0), (10,0), (10,5), (0,5).
			Points	= new PointF[4];
			Points[0]	= new PointF(rect.Left,	rect.Top);
			Points[1]	= new PointF(rect.Right,rect.Top);
			Points[2]	= new PointF(rect.Right,rect.Bottom);
			Points[3]	= new PointF(rect.Left,	rect.Bottom);
		}

		public object Clone()
		{
			return new PolygonF(this);
		}

		public override bool Equals(object obj)
		{
			if (this == obj) { return true; }
			if ((obj == null) || (GetType() != obj.GetType())) { return false; }
			
			PolygonF	p	= obj as PolygonF;
			return Points.AreItemsEqual(p.Points);
		}
		
		public override int GetHashCode()
		{
			unchecked
			{
				// Hashing the count alone puts every polygon with the same number of points in one
				// bucket.
				return Points.Length;
			}
		}

		private PointF[]	_points		= new PointF[0];
	}
}
