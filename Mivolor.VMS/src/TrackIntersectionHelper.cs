using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Mivolor.VMS
{
	public static class TrackIntersectionHelper
	{
		/// <summary>
		/// Returns true, if specified polygon contains point
		/// </summary>
		public static bool IntersectsWithPolygon( PointF point, IList<PointF> polygon )
		{
			int polygonLength = polygon?.Count ?? 0;
			// Null polygons and those with fewer than three vertices never contain a point.
			if( polygonLength < 3 )
				return false;

			// Raycasting algorithm
			double x = point.X;
			double y = point.Y;
			bool inside = false;
			// Starting from the last vertex closes the polygon with the segment from last to
			// first.
			PointF p1 = polygon[ polygonLength - 1 ];
			for( int i = 0; i < polygonLength; i++ )
			{
				PointF p2 = polygon[ i ];

				if( PointOnSegment( point, p1, p2, 1e-9 ) )
					return true; // point is on segment

				double y1 = p1.Y;
				double y2 = p2.Y;
				double x1 = p1.X;
				double x2 = p2.X;

				// The half-open test on y keeps a vertex from being counted twice and also
				// excludes horizontal edges, so the division never divides by zero.
				if( ( ( y1 > y ) != ( y2 > y ) ) &&
					( x < ( ( ( x2 - x1 ) * ( y - y1 ) / ( y2 - y1 ) ) + x1 ) ) )
					inside = !inside;

				p1 = p2;
			}
			return inside;
		}

		public static bool IntersectsWithPolygon_OLDBUGGY( PointF point, IList<PointF> polygonPoints )
		{
			/* localInlineMethod */
			bool IntersectsWithPolygonSegment( PointF pt, PointF start, PointF end )
			{
				return ( ( pt.Y - (long)start.Y ) * ( end.X - start.X ) ) <
					( ( end.Y - (long)start.Y ) * ( pt.X - start.X ) );
			}

			PointF segmentPointStart;
			PointF segmentPointEnd;

			bool result = false;
			if( polygonPoints.Count < 3 )
				return result;

			PointF previousPoint = new PointF( polygonPoints[ polygonPoints.Count - 1 ].X, polygonPoints[ polygonPoints.Count - 1 ].Y );
			for( int i = 0; i < polygonPoints.Count; i++ )
			{
				PointF currentPoint = new PointF( polygonPoints[ i ].X, polygonPoints[ i ].Y );

				// prepare segment point start -> end
				if( currentPoint.X > previousPoint.X )
				{
					segmentPointStart = previousPoint;
					segmentPointEnd = currentPoint;
				}
				else
				{
					segmentPointStart = currentPoint;
					segmentPointEnd = previousPoint;
				}

				bool isRightIntersection = ( ( currentPoint.X < point.X == point.X <= previousPoint.X ) && IntersectsWithPolygonSegment( point, segmentPointStart, segmentPointEnd ) );

				if( isRightIntersection )
				{
					result = !result;
				}

				previousPoint = currentPoint;
			}

			return result;
		}

		/// <summary>
		/// Returns on the first trajectory segment that crosses the line. isFirstDirection reports
		/// which side it crossed from and is false when there is no hit. A trajectory of fewer than
		/// two points never intersects.
		/// </summary>
		public static bool IntersectsLine( IList<PointF> trajectoryPoints, PointF linePointStart, PointF linePointEnd, out bool isFirstDirection )
		{
			isFirstDirection = false;

			var argFuncTrackSegmentPoints = new List<PointF[]>();
			var funcLine = new PointF[] { linePointStart, linePointEnd };
			if( trajectoryPoints.Count > 1 )
			{
				for( int i = 0; i < trajectoryPoints.Count - 1; i++ )
				{
					argFuncTrackSegmentPoints.Add( new PointF[] 
					{
						new PointF( trajectoryPoints[ i ].X, trajectoryPoints[ i ].Y ),
						new PointF( trajectoryPoints[ i + 1 ].X, trajectoryPoints[ i + 1 ].Y ),
					} );
				}
			}

			// NOTE: It`s an optimization! From last segment to first
			for( int pairIndex = argFuncTrackSegmentPoints.Count; pairIndex > 0; pairIndex-- )
			{
				var segment = argFuncTrackSegmentPoints[ pairIndex - 1 ];

				/* localInlineMethod */
				bool isIntersects( PointF a, PointF b, PointF c, PointF d )
				{
					// Line AB represented by parameterized linear equation ax + by + c = 0
					double A1 = ( b.Y - a.Y );
					double B1 = ( a.X - b.X );
					double C1 = -A1 * a.X - B1 * a.Y;

					// Line CD represented by linear equation ax + by + c = 0
					double A2 = d.Y - c.Y;
					double B2 = c.X - d.X;
					double C2 = -A2 * c.X - B2 * c.Y;

					// following qualities returned by equation substitution 
					//   AB into equation CD:  "D1" and "D2"
					//   CD into equation AB:  "D3" and "D4"
					double D1 = A1 * c.X + B1 * c.Y + C1;
					double D2 = A1 * d.X + B1 * d.Y + C1;
					double D3 = A2 * a.X + B2 * a.Y + C2;
					double D4 = A2 * b.X + B2 * b.Y + C2;

					// D1, D2, D3, D4 sign of D's indicate location line segments.
					// Crossing can occur only if both D1 and D2 have either 0 or
					// opposite signs AND both D3 and D4 have either 0 or opposite
					// signs.
					return ( D1 * D2 <= 0 && D3 * D4 <= 0 );
				}

				var segmentPoints = segment;
				if( isIntersects( segmentPoints[ 0 ], segmentPoints[ 1 ], funcLine[ 0 ], funcLine[ 1 ] ) )
				{
					isFirstDirection = IsFirstDirection( segment[ 0 ], segment[ 1 ], funcLine[ 0 ], funcLine[ 1 ] );
					return true;
				}
			}

			return false;
		}

		//--

		/// <summary>
		/// point on line with certain precision
		/// </summary>
		private static bool PointOnSegment( PointF p, PointF a, PointF b, double eps )
		{
			// The cross product gives twice the triangle area, so eps is an area tolerance and not
			// a distance.
			if( Math.Abs( ( p.Y - a.Y ) * ( b.X - a.X ) - ( p.X - a.X ) * ( b.Y - a.Y ) ) > eps )
				return false;
			double minx = Math.Min( a.X, b.X ) - eps;
			double maxx = Math.Max( a.X, b.X ) + eps;
			double miny = Math.Min( a.Y, b.Y ) - eps;
			double maxy = Math.Max( a.Y, b.Y ) + eps;
			return ( p.X >= minx && p.X <= maxx ) && ( p.Y >= miny && p.Y <= maxy );
		}

		private static bool IsFirstDirection( PointF line1PointStart, PointF line1PointEnd, PointF line2PointStart, PointF line2PointEnd )
		{
			PointF a = line1PointStart;
			PointF b = line1PointEnd;
			PointF c = line2PointStart;
			PointF d = line2PointEnd;

			// Both angles are in radians from atan2, and the difference is converted to degrees in
			// the range -360..360.
			double gradient1 = Math.Atan2( ( a.Y - b.Y ), ( a.X - b.X ) );
			double gradient2 = ( Math.Atan2( ( c.Y - d.Y ), ( c.X - d.X ) ) - gradient1 ) * 180 / Math.PI;
			// Both ranges cover the same half-turn of relative rotation once the result is wrapped
			// around modulo 360.
			return ( gradient2 >= 0 && gradient2 <= 180 || gradient2 >= -360 && gradient2 <= -180 );
		}
	}
}
