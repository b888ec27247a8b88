/*
 * Checks how FishEyeParams changes its view for each FishEyeAction. Panning moves the horizontal
 * angle in 5-degree steps and wraps it around 360. Zoom stays within 120–300 and the vertical
 * angle within 0 and the zoom, and both move only in single-view mode. A default instance ignores
 * actions, and FromAngle4Moves snaps a direction angle to one of four moves.
 */
using System;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	public class FishEyeTests
	{
		[Fact]
		public void ViewPansWithWrapAndZoomsOnlyInSingleViewMode()
		{
			var view = new FishEyeParams( FishEyeMode.S1_90 );

			// MoveRight lowers the angle by 5, so from 0 it wraps to 355; MoveLeft raises it back
			// to 0.
			view.DoAction( FishEyeAction.MoveRight );
			Assert.Equal( 355, view.HorizontalAngle );
			view.DoAction( FishEyeAction.MoveLeft );
			Assert.Equal( 0, view.HorizontalAngle );

			view.DoAction( FishEyeAction.MoveDown );
			// In single-view mode MoveDown adds 5 to the vertical angle and ZoomIn adds 5 to the
			// zoom, starting from 0 and 180.
			view.DoAction( FishEyeAction.ZoomIn );
			Assert.Equal( 5, view.VerticalAngle );
			Assert.Equal( 185, view.Zoom );

			var split = new FishEyeParams( FishEyeMode.S4_90 );
			split.DoAction( FishEyeAction.MoveDown );
			split.DoAction( FishEyeAction.ZoomOut );
			split.DoAction( FishEyeAction.MoveLeft );
			// In four-view mode only the horizontal pan changed, while the vertical angle and the
			// zoom kept 0 and 180.
			Assert.Equal( ( 5, 0, 180 ), ( split.HorizontalAngle, split.VerticalAngle, split.Zoom ) );

			var off = new FishEyeParams();
			off.DoAction( FishEyeAction.MoveLeft );
			Assert.Equal( new FishEyeParams(), off );
		}

		[Fact]
		public void ZoomAndVerticalAngleStayWithinTheirLimits()
		{
			var view = new FishEyeParams( FishEyeMode.S1_90 );
			view.DoAction( FishEyeAction.MoveUp );
			Assert.Equal( 0, view.VerticalAngle );

			// 40 steps of 5 would take the zoom from 180 to 380, so it stops at 300; 80 downward
			// steps also stop the vertical angle at 300.
			for( int i = 0; i < 40; i++ )
				view.DoAction( FishEyeAction.ZoomIn );
			Assert.Equal( 300, view.Zoom );
			for( int i = 0; i < 80; i++ )
				view.DoAction( FishEyeAction.MoveDown );
			Assert.Equal( 300, view.VerticalAngle );

			for( int i = 0; i < 40; i++ )
				view.DoAction( FishEyeAction.ZoomOut );
			// Zooming out stops at 120 and pulls the vertical angle down with it.
			Assert.Equal( 120, view.Zoom );
			Assert.Equal( 120, view.VerticalAngle );
		}

		[Fact]
		public void AngleSnapsToTheNearestQuarterMove()
		{
			Assert.Equal( FishEyeAction.MoveUp, FishEyeActionExtension.FromAngle4Moves( 90 ) );
			// 45 is the boundary and goes up while 44 goes right; 630 is taken modulo 360 as 270,
			// and 350 lies within 45 of 0 and goes right.
			Assert.Equal( FishEyeAction.MoveUp, FishEyeActionExtension.FromAngle4Moves( 45 ) );
			Assert.Equal( FishEyeAction.MoveRight, FishEyeActionExtension.FromAngle4Moves( 44 ) );
			Assert.Equal( FishEyeAction.MoveLeft, FishEyeActionExtension.FromAngle4Moves( 200 ) );
			Assert.Equal( FishEyeAction.MoveDown, FishEyeActionExtension.FromAngle4Moves( 270 + 360 ) );
			Assert.Equal( FishEyeAction.MoveRight, FishEyeActionExtension.FromAngle4Moves( 350 ) );
		}
	}
}
