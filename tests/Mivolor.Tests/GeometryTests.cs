using System.Collections.Generic;
using System.Drawing;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	public class GeometryTests
	{
		[Fact]
		public void PolygonContainsInsideAndEdgePointsOnly()
		{
			var square = new List<PointF> { new PointF( 0, 0 ), new PointF( 10, 0 ), new PointF( 10, 10 ), new PointF( 0, 10 ) };

			Assert.True( TrackIntersectionHelper.IntersectsWithPolygon( new PointF( 5, 5 ), square ) );
			Assert.True( TrackIntersectionHelper.IntersectsWithPolygon( new PointF( 10, 5 ), square ) );
			Assert.False( TrackIntersectionHelper.IntersectsWithPolygon( new PointF( 11, 5 ), square ) );
			Assert.False( TrackIntersectionHelper.IntersectsWithPolygon( new PointF( 5, 5 ), square.GetRange( 0, 2 ) ) );
		}
	}
}
