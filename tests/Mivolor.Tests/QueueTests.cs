using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using Mivolor.Queue;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	// QueueFactory is static: each test sets the state it needs (Initialize or Free) itself, and
	// the tests of one class never run at the same time.
	public class QueueTests
	{
		/// <summary>
		/// Zone 1 is the left half, zone 2 the right half of the upper two thirds of the frame
		/// (percent); every frame is counted at once; more than 2 heads make a queue.
		/// </summary>
		private static QueueCameraModule CreateModule()
		{
			return new QueueCameraModule
			{
				DetectionPeriodMs = 0,
				AveragingPeriodSec = 0,
				MaxHumanCount = 2,
				Zones = new List<QueueZone>
				{
					new QueueZone { Index = 1, Points = new List<PointF> { new PointF( 0, 0 ), new PointF( 50, 0 ), new PointF( 50, 66 ), new PointF( 0, 66 ) } },
					new QueueZone { Index = 2, Points = new List<PointF> { new PointF( 50, 0 ), new PointF( 100, 0 ), new PointF( 100, 66 ), new PointF( 50, 66 ) } },
				},
			};
		}

		/// <summary>
		/// A 320x240 light frame with a dark disc of diameter 20 around each centre.
		/// </summary>
		private static Bitmap DrawHeads( params Point[] centres )
		{
			Bitmap bitmap = new Bitmap( 320, 240, PixelFormat.Format24bppRgb );
			using( Graphics g = Graphics.FromImage( bitmap ) )
			{
				g.Clear( Color.WhiteSmoke );
				foreach( Point c in centres )
				{
					g.FillEllipse( Brushes.Black, c.X - 10, c.Y - 10, 20, 20 );
				}
			}
			return bitmap;
		}

		[Fact]
		public void HeadsAreCountedInTheirZoneAndQueueIsAboveMaxHumanCount()
		{
			QueueFactory.Initialize( Kernel.GetVersion() );

			// Three heads in zone 1, two (not more than MaxHumanCount) in zone 2, one below both zones.
			using( IQueueDetector detector = QueueFactory.CreateDetector( CreateModule() ) )
			using( Bitmap frame = DrawHeads( new Point( 40, 40 ), new Point( 100, 60 ), new Point( 60, 120 ), new Point( 280, 40 ), new Point( 240, 80 ), new Point( 160, 210 ) ) )
			{
				detector.PerformBitmapAnalysis( frame, DateTime.Now );
				QueueAnalyticsResult result = detector.GetResult();

				Assert.Equal( 2, result.ZoneStates.Count );
				Assert.Equal( new object[] { 1, 3, true }, new object[] { result.ZoneStates[ 0 ].ZoneIndex, result.ZoneStates[ 0 ].QueueLength, result.ZoneStates[ 0 ].IsQueue } );
				Assert.Equal( new object[] { 2, 2, false }, new object[] { result.ZoneStates[ 1 ].ZoneIndex, result.ZoneStates[ 1 ].QueueLength, result.ZoneStates[ 1 ].IsQueue } );

				// Boxes of the counted heads in percent of the frame; the head at (240, 80) is last.
				Assert.Equal( 5, result.Rects.Count );
				RectangleF head = result.Rects[ 4 ];
				Assert.InRange( head.X, 70, 73 );
				Assert.InRange( head.Y, 28, 30.5 );
				Assert.InRange( head.Width, 5.5, 7 );
				Assert.InRange( head.Height, 7.5, 9 );
			}
		}

		/// <summary>
		/// With a 2 s averaging period a zone reports 0 for the first period, then the average of
		/// the frames analysed within the last period; frames closer than DetectionPeriodMs are
		/// skipped.
		/// </summary>
		[Fact]
		public void QueueLengthIsAveragedOverThePeriodAndOldFramesAgeOut()
		{
			QueueFactory.Initialize( Kernel.GetVersion() );
			QueueCameraModule module = CreateModule();
			module.AveragingPeriodSec = 2;
			module.DetectionPeriodMs = 500;
			Point[] heads = { new Point( 40, 40 ), new Point( 100, 40 ), new Point( 40, 110 ), new Point( 100, 110 ) };

			using( IQueueDetector detector = QueueFactory.CreateDetector( module ) )
			{
				Func<int, int> analyse = count => {
					using( Bitmap frame = DrawHeads( heads.Take( count ).ToArray() ) )
						detector.PerformBitmapAnalysis( frame, DateTime.Now );
					return detector.GetResult().ZoneStates[ 0 ].QueueLength;
				};

				Assert.Equal( 0, analyse( 4 ) );
				QueueAnalyticsResult first = detector.GetResult();
				analyse( 1 );
				Assert.Same( first, detector.GetResult() );
				Thread.Sleep( 800 );
				Assert.Equal( 0, analyse( 1 ) );
				Thread.Sleep( 1400 );

				// The 4 of the first frame is older than the period: (1 + 3) / 2, not (4 + 1 + 3) / 3;
				// IsQueue follows the average, not the 3 heads of the frame.
				Assert.Equal( 2, analyse( 3 ) );
				Assert.False( detector.GetResult().ZoneStates[ 0 ].IsQueue );
			}
		}

		[Fact]
		public void UnsupportedPixelFormatIsRefused()
		{
			QueueFactory.Initialize( Kernel.GetVersion() );

			using( IQueueDetector detector = QueueFactory.CreateDetector( CreateModule() ) )
			using( Bitmap frame = new Bitmap( 320, 240, PixelFormat.Format8bppIndexed ) )
			{
				Assert.Throws<InvalidOperationException>( () => detector.PerformBitmapAnalysis( frame, DateTime.Now ) );
			}
		}

		/// <summary>
		/// In a fresh AppDomain, as in a server that has not initialized the plug-in yet: the first
		/// call must refuse, not fail to load the SDK wrapper before the resolver is registered.
		/// </summary>
		[Fact]
		public void FactoryNotInitializedRefusesToCreateDetector()
		{
			using( var lib = new IsolatedLibrary() )
			{
				foreach( var sub in new[] { "x64", "data" } )
				{
					Directory.CreateDirectory( Path.Combine( lib.Directory, sub ) );
					foreach( var file in Directory.GetFiles( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, sub ) ) )
						File.Copy( file, Path.Combine( lib.Directory, sub, Path.GetFileName( file ) ) );
				}

				// Initialize moves the process into the copy's folder, which is deleted afterwards.
				string workingDirectory = Environment.CurrentDirectory;
				string[] results;
				try
				{
					results = lib.Run( () => {
						Func<string> create = () => {
							try { QueueFactory.CreateDetector( CreateModule() ).Dispose(); return "created"; }
							catch( Exception ex ) { return ex.GetType().Name + ": " + ex.Message; }
						};
						string before = create();
						QueueFactory.Initialize( Kernel.GetVersion() );
						return new[] { before, create() };
					} );
				}
				finally
				{
					Environment.CurrentDirectory = workingDirectory;
				}

				Assert.Equal( new[] { "ApplicationException: Factory not initialized.", "created" }, results );
			}
		}
	}
}
