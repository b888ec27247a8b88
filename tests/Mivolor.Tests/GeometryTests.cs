/*
 * Checks the geometry helpers that test points and tracks against polygons and lines, enlarge face
 * rectangles and map percentage coordinates onto an image, and how an analytics result turns its
 * detections into events and event infos. Each test builds its inputs inline and compares them
 * with exact values that can be traced by hand.
 */
using System;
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
			// (10,5) lies on the square's right edge and counts as inside, while (11,5), just past
			// it, does not.
			Assert.True( TrackIntersectionHelper.IntersectsWithPolygon( new PointF( 10, 5 ), square ) );
			Assert.False( TrackIntersectionHelper.IntersectsWithPolygon( new PointF( 11, 5 ), square ) );
			// The first two corners alone enclose no area, so even the centre point is reported
			// outside.
			Assert.False( TrackIntersectionHelper.IntersectsWithPolygon( new PointF( 5, 5 ), square.GetRange( 0, 2 ) ) );
		}

		[Fact]
		public void TrackCrossingALineReportsTheSideOfItsLastCrossing()
		{
			// The line is vertical at x = 5, and isFirst reports the side of the track's last
			// crossing: left to right gives true, right to left false.
			PointF lineStart = new PointF( 5, 0 ), lineEnd = new PointF( 5, 10 );
			bool isFirst;

			Assert.True( TrackIntersectionHelper.IntersectsLine( new[] { new PointF( 0, 5 ), new PointF( 10, 5 ) }, lineStart, lineEnd, out isFirst ) );
			Assert.True( isFirst );
			Assert.True( TrackIntersectionHelper.IntersectsLine( new[] { new PointF( 10, 5 ), new PointF( 0, 5 ) }, lineStart, lineEnd, out isFirst ) );
			Assert.False( isFirst );
			// This track crosses left to right and then back, and isFirst follows the second
			// crossing, so it is false.
			Assert.True( TrackIntersectionHelper.IntersectsLine( new[] { new PointF( 0, 5 ), new PointF( 10, 5 ), new PointF( 0, 6 ) }, lineStart, lineEnd, out isFirst ) );
			Assert.False( isFirst );

			// A track that stops at x = 4 never reaches the line, and a single point has no
			// segment to cross, so isFirst is false.
			Assert.False( TrackIntersectionHelper.IntersectsLine( new[] { new PointF( 0, 5 ), new PointF( 4, 5 ) }, lineStart, lineEnd, out isFirst ) );
			Assert.False( TrackIntersectionHelper.IntersectsLine( new[] { new PointF( 5, 5 ) }, lineStart, lineEnd, out isFirst ) );
			Assert.False( isFirst );
		}

		[Fact]
		public void FaceRectGrowsByFortyPercentAndStaysInsideTheFrame()
		{
			// 40% of each side is added at both ends: width 10 grows by 4 + 4 to 18 with x at 46,
			// and height 20 grows by 8 + 8 to 36 with y at 42.
			Assert.Equal( new RectangleF( 46, 42, 18, 36 ), FaceRectPreparer.Prepare( new RectangleF( 50, 50, 10, 20 ) ) );
			// Grown to (-4,-4,18,18), the rect is moved back to 0 and keeps its 18×18 size.
			Assert.Equal( new RectangleF( 0, 0, 18, 18 ), FaceRectPreparer.Prepare( new RectangleF( 0, 0, 10, 10 ) ) );
			// (95,95) grows to (91,91,18,18) and is cut at 100, which leaves 9×9.
			Assert.Equal( new RectangleF( 91, 91, 9, 9 ), FaceRectPreparer.Prepare( new RectangleF( 95, 95, 10, 10 ) ) );
		}

		[Fact]
		public void AnalyticsResultListsItsEventsAndTheirInfos()
		{
			var camera = Guid.NewGuid();
			var time = new DateTime( 2024, 1, 2, 3, 4, 5 );
			var result = new VideoAnalyticsResult
			{
				CameraID = camera,
				Time = time,
				FaceData = new List<RectangleF> { new RectangleF( 0, 0, 10, 10 ), new RectangleF( 20, 20, 5, 30 ) },
				PackageData = new List<RectangleF> { new RectangleF( 1, 1, 2, 2 ), new RectangleF( 3, 3, 4, 4 ) },
				PosOperations = new List<PosOperation> { new PosOperation { OperationType = PosOperationType.Atol2_OpenDocument, UserName = "Ann", WorkPlaceID = 3 } },
			};

			Assert.True( new VideoAnalyticsResult().IsEmpty );
			Assert.False( result.IsEmpty );
			Assert.True( result.IsAnalytics );
			Assert.Equal( new List<CameraEventType> { CameraEventType.Face, CameraEventType.Package, CameraEventType.POS }, result.GetEvents() );

			// Two faces give one info that holds only the second rect, here both the last and the
			// larger one. The packages give one info whose rects are an equal but separate list.
			var face = Assert.IsType<RectEventInfo>( Assert.Single( result.GetEventInfos( CameraEventType.Face ) ) );
			Assert.Equal( new RectangleF( 20, 20, 5, 30 ), face.Rect );
			var packages = Assert.IsType<RectsEventInfo>( Assert.Single( result.GetEventInfos( CameraEventType.Package ) ) );
			Assert.Equal( result.PackageData, packages.Rects );
			Assert.NotSame( result.PackageData, packages.Rects );
			var pos = Assert.IsType<PosEventInfo>( Assert.Single( result.GetEventInfos( CameraEventType.POS ) ) );
			Assert.Equal( "Ann", pos.UserName );
			Assert.Equal( 3, pos.WorkPlaceID );
			// An event with no data gives no infos, but LPR gives a single null info, and its time
			// is the result's own time.
			Assert.Empty( result.GetEventInfos( CameraEventType.Transport ) );
			Assert.Null( Assert.Single( result.GetEventInfos( CameraEventType.LPR ) ) );
			Assert.Equal( time, result.GetEventTime( CameraEventType.LPR ) );
		}

		[Fact]
		public void PercentRectsAndPointsMapOntoTheImageAndAreCropped()
		{
			var image = new Rectangle( 10, 20, 200, 100 );

			// With the image at (10,20,200,100), 50% maps to x = 10 + 100 = 110 and y = 20 + 50 =
			// 70. The expected size is 19×9, one less than the 20×10 that 10% gives.
			Assert.Equal( new Rectangle( 110, 70, 19, 9 ), VideoAnalyticsResult.ToImageRect( new RectangleF( 50, 50, 10, 10 ), image ) );
			// (90,90,20,20) starts at (190,110) and would run to 230 and 130, so it is cut at the
			// image's right and bottom edges to 20×10. A rect that starts at 100% has nothing left
			// and becomes empty.
			Assert.Equal( new Rectangle( 190, 110, 20, 10 ), VideoAnalyticsResult.ToImageRect( new RectangleF( 90, 90, 20, 20 ), image ) );
			Assert.Equal( Rectangle.Empty, VideoAnalyticsResult.ToImageRect( new RectangleF( 100, 10, 10, 10 ), image ) );
			// (5,30,20,10) is cut at the image's left edge of 10 and keeps 15 of its width. A rect
			// that ends at x = 5 lies wholly outside.
			Assert.Equal( new Rectangle( 10, 30, 15, 10 ), VideoAnalyticsResult.CropRect( new Rectangle( 5, 30, 20, 10 ), image ) );
			Assert.Equal( Rectangle.Empty, VideoAnalyticsResult.CropRect( new Rectangle( 0, 30, 5, 10 ), image ) );

			// In the list form, 100% maps to the last pixel (209,119), but the single-point form
			// maps it to (210,120), just past the image. A null list gives no points.
			Assert.Equal( new[] { new Point( 10, 20 ), new Point( 209, 119 ) }, VideoAnalyticsResult.ToImagePoints( new[] { new PointF( 0, 0 ), new PointF( 100, 100 ) }, image ) );
			Assert.Equal( new Point( 210, 120 ), VideoAnalyticsResult.ToImagePoint( new PointF( 100, 100 ), image ) );
			Assert.Empty( VideoAnalyticsResult.ToImagePoints( null, image ) );
		}
	}
}
