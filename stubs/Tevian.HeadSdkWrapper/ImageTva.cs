// Stand-in for ImageTva of the vendor's head-detection SDK (Tevian.HeadSdkWrapper): an image
// handed to the detector, kept here as 8-bit luminance.

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Tevian.HeadSdkWrapper
{
	public class ImageTva : IDisposable
	{
		public int Width { get; }
		public int Height { get; }

		internal byte[] Luma { get; private set; }

		/// <summary>
		/// Takes 24 and 32 bits per pixel bitmaps (blue, green, red byte order).
		/// </summary>
		public ImageTva( Bitmap bitmap )
		{
			int pixelSize = Image.GetPixelFormatSize( bitmap.PixelFormat ) / 8;
			if( ( pixelSize != 3 ) && ( pixelSize != 4 ) )
			{
				throw new ArgumentException( "Unsupported pixel format: " + bitmap.PixelFormat + "." );
			}

			Width = bitmap.Width;
			Height = bitmap.Height;
			Luma = new byte[ Width * Height ];

			BitmapData data = bitmap.LockBits( new Rectangle( 0, 0, Width, Height ), ImageLockMode.ReadOnly, bitmap.PixelFormat );
			try
			{
				byte[] row = new byte[ Math.Abs( data.Stride ) ];
				for( int y = 0; y < Height; y++ )
				{
					Marshal.Copy( data.Scan0 + y * data.Stride, row, 0, row.Length );
					for( int x = 0; x < Width; x++ )
					{
						int i = x * pixelSize;
						Luma[ y * Width + x ] = ( byte )( ( 114 * row[ i ] + 587 * row[ i + 1 ] + 299 * row[ i + 2 ] ) / 1000 );
					}
				}
			}
			finally
			{
				bitmap.UnlockBits( data );
			}
		}

		public void Dispose()
		{
			Luma = null;
		}
	}
}
