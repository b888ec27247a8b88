// Stand-in for Detector of the vendor's head-detection SDK (Tevian.HeadSdkWrapper), whose
// trained classifier cannot be had. It finds heads in a plain way: each dark blob in the region
// of interest (connected pixels darker than the database's dark_level) that is roughly round and
// head-sized is a head, scored by its contrast to its surroundings.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Tevian.HeadSdkWrapper
{
	public class Detector : IDisposable
	{
		private readonly int _darkLevel;
		private readonly int _minHeadPx;
		private readonly double _maxHeadPart;

		/// <summary>
		/// Reads the detector parameters from the classifier database file.
		/// </summary>
		public Detector( string classifierPath )
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			foreach( string line in File.ReadAllLines( classifierPath ) )
			{
				int pos = line.IndexOf( '=' );
				if( !line.StartsWith( "#" ) && ( pos > 0 ) )
				{
					values[ line.Substring( 0, pos ).Trim() ] = line.Substring( pos + 1 ).Trim();
				}
			}

			_darkLevel = int.Parse( values[ "dark_level" ], CultureInfo.InvariantCulture );
			_minHeadPx = int.Parse( values[ "min_head_px" ], CultureInfo.InvariantCulture );
			_maxHeadPart = double.Parse( values[ "max_head_part" ], CultureInfo.InvariantCulture );
		}

		/// <summary>
		/// Finds the heads inside roi. A head's score is its contrast (background minus blob
		/// luminance, 0 to 1); it is kept when the score reaches 1 - sensitivity, so a higher
		/// sensitivity keeps fainter heads. Zero sizes mean the database's size limits.
		/// </summary>
		public List<ScoredBbox> Detect( ImageTva image, float sensitivity, SizeTva minSize, SizeTva maxSize, Roi roi )
		{
			byte[] luma = image.Luma ?? throw new ObjectDisposedException( nameof( ImageTva ) );
			int left = ( int )Math.Min( roi.X, ( uint )image.Width );
			int top = ( int )Math.Min( roi.Y, ( uint )image.Height );
			int right = ( int )Math.Min( ( long )roi.X + roi.Width, image.Width );
			int bottom = ( int )Math.Min( ( long )roi.Y + roi.Height, image.Height );

			int maxDefault = ( int )( Math.Min( right - left, bottom - top ) * _maxHeadPart );
			int minW = minSize.Width > 0 ? ( int )minSize.Width : _minHeadPx;
			int minH = minSize.Height > 0 ? ( int )minSize.Height : _minHeadPx;
			int maxW = maxSize.Width > 0 ? ( int )maxSize.Width : maxDefault;
			int maxH = maxSize.Height > 0 ? ( int )maxSize.Height : maxDefault;

			List<ScoredBbox> heads = new List<ScoredBbox>();
			bool[] visited = new bool[ luma.Length ];
			Stack<int> stack = new Stack<int>();

			for( int y = top; y < bottom; y++ )
			{
				for( int x = left; x < right; x++ )
				{
					int start = y * image.Width + x;
					if( visited[ start ] || ( luma[ start ] >= _darkLevel ) )
					{
						continue;
					}

					// Connected component (4-neighbours) of dark pixels, kept inside roi.
					int count = 0;
					long sum = 0;
					int x0 = x, x1 = x, y0 = y, y1 = y;
					visited[ start ] = true;
					stack.Push( start );
					while( stack.Count > 0 )
					{
						int p = stack.Pop();
						int px = p % image.Width;
						int py = p / image.Width;
						count++;
						sum += luma[ p ];
						x0 = Math.Min( x0, px );
						x1 = Math.Max( x1, px );
						y0 = Math.Min( y0, py );
						y1 = Math.Max( y1, py );

						if( px > left ) Visit( p - 1, luma, visited, stack );
						if( px < right - 1 ) Visit( p + 1, luma, visited, stack );
						if( py > top ) Visit( p - image.Width, luma, visited, stack );
						if( py < bottom - 1 ) Visit( p + image.Width, luma, visited, stack );
					}

					int w = x1 - x0 + 1;
					int h = y1 - y0 + 1;
					bool headSized = ( w >= minW ) && ( h >= minH ) && ( w <= maxW ) && ( h <= maxH );
					// Roughly round: not more than twice as long as wide, and filling at least half
					// of its box (a disc fills about 0.79).
					bool roundish = ( Math.Max( w, h ) <= 2 * Math.Min( w, h ) ) && ( count * 2 >= w * h );
					if( !headSized || !roundish )
					{
						continue;
					}

					double background = Background( image, x0, y0, x1, y1, left, top, right, bottom );
					float score = ( float )Math.Max( 0, ( background - ( double )sum / count ) / 255 );
					if( score >= 1 - sensitivity )
					{
						heads.Add( new ScoredBbox( x0, y0, w, h, score ) );
					}
				}
			}

			return heads;
		}

		public void Dispose()
		{
		}

		private void Visit( int p, byte[] luma, bool[] visited, Stack<int> stack )
		{
			if( !visited[ p ] && ( luma[ p ] < _darkLevel ) )
			{
				visited[ p ] = true;
				stack.Push( p );
			}
		}

		/// <summary>
		/// Mean luminance of the light pixels in the box grown by half its size on each side
		/// (clipped to roi); 255 when there are none.
		/// </summary>
		private double Background( ImageTva image, int x0, int y0, int x1, int y1, int left, int top, int right, int bottom )
		{
			int mx = ( x1 - x0 + 1 ) / 2;
			int my = ( y1 - y0 + 1 ) / 2;
			long sum = 0;
			int count = 0;
			for( int y = Math.Max( top, y0 - my ); y < Math.Min( bottom, y1 + my + 1 ); y++ )
			{
				for( int x = Math.Max( left, x0 - mx ); x < Math.Min( right, x1 + mx + 1 ); x++ )
				{
					byte v = image.Luma[ y * image.Width + x ];
					if( v >= _darkLevel )
					{
						sum += v;
						count++;
					}
				}
			}

			return count > 0 ? ( double )sum / count : 255;
		}
	}
}
