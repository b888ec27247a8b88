// The video server's part for the queue plug-in: initialize the factory, create a detector for a
// camera's queue settings, feed it frames, read the result.
// Usage: mono QueueHost.exe image...

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Mivolor.Queue;
using Mivolor.VMS;

namespace QueueHost
{
	internal static class Program
	{
		private static void Main( string[] args )
		{
			// Initialize makes the plug-in folder the current directory: file names are taken first.
			string[] files = Array.ConvertAll( args, Path.GetFullPath );

			QueueFactory.Initialize( Kernel.GetVersion() );

			// Zone 1 is the left half of the frame, zone 2 the right half (percent). Every frame is
			// analysed and counted at once, with no averaging over time;
			// a zone with more than 2 heads is a queue.
			QueueCameraModule module = new QueueCameraModule
			{
				DetectionPeriodMs = 0,
				AveragingPeriodSec = 0,
				MaxHumanCount = 2,
				Zones = new List<QueueZone>
				{
					new QueueZone { Index = 1, Points = new List<PointF> { new PointF( 0, 0 ), new PointF( 50, 0 ), new PointF( 50, 100 ), new PointF( 0, 100 ) } },
					new QueueZone { Index = 2, Points = new List<PointF> { new PointF( 50, 0 ), new PointF( 100, 0 ), new PointF( 100, 100 ), new PointF( 50, 100 ) } },
				},
			};

			using( IQueueDetector detector = QueueFactory.CreateDetector( module ) )
			{
				foreach( string path in files )
				{
					// Frames reach the plug-in as 32 bpp bitmaps, whatever the file's own format.
					using( Image image = Image.FromFile( path ) )
					using( Bitmap bitmap = new Bitmap( image ) )
					{
						detector.PerformBitmapAnalysis( bitmap, DateTime.Now );
					}

					QueueAnalyticsResult result = detector.GetResult();
					Console.WriteLine( path );
					foreach( QueueZoneState zone in result.ZoneStates )
					{
						Console.WriteLine( "  zone {0}: queue length {1}, IsQueue {2}", zone.ZoneIndex, zone.QueueLength, zone.IsQueue );
					}
					foreach( RectangleF head in result.Rects )
					{
						Console.WriteLine( "  head at x {0:0.#}%, y {1:0.#}%, {2:0.#}% x {3:0.#}%", head.X, head.Y, head.Width, head.Height );
					}
				}
			}

			QueueFactory.Free();
		}
	}
}
