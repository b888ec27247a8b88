/*
 * Sends an 8-bit heat map through its compressed form and back, then checks the colours its
 * palette gives. A BitmapInfo is compressed, restored and painted into an indexed Bitmap whose
 * palette comes from HeatmapColorer. Run splitting, truncated input, negative values and
 * non-indexed bitmaps each get their own checks.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	public class HeatmapTests
	{
		[Fact]
		public void HeatmapIsCompressedRestoredAndColoured()
		{
			var size = new Size( 8, 4 );
			// The 8×4 map has 32 values: 20 zeros, 6 of 64, 5 of 112 and a final 255. The long run
			// of zeros is what makes the compressed data shorter.
			byte[] heat = Enumerable.Range( 0, 32 ).Select( i => (byte)( i < 20 ? 0 : i < 26 ? 64 : i < 31 ? 112 : 255 ) ).ToArray();
			var time = new DateTime( 2024, 5, 6, 7, 8, 9 );

			HeatmapCompressedImage compressed = HeatmapCompressedImage.FromBitmapInfo( new BitmapInfo( (byte[])heat.Clone(), size, PixelFormat.Format8bppIndexed, time ) );
			BitmapInfo restored = compressed.ToBitmapInfo();

			Assert.True( compressed.Data.Length < heat.Length );
			Assert.Equal( time, compressed.Time );
			Assert.Equal( time, restored.Time );
			Assert.Equal( size, restored.Size );
			Assert.Equal( heat, restored.Data );

			using( Bitmap bitmap = HeatmapColorer.CreateBitmap( restored.Data, size.Width, size.Height ) )
			{
				var colorer = new HeatmapColorer();
				Assert.Equal( PixelFormat.Format8bppIndexed, bitmap.PixelFormat );
				// Pixel (4,2) is index 2 × 8 + 4 = 20, the first 64, so it must match
				// GetColorForValue(64). Every entry checked here has alpha 128.
				Assert.Equal( colorer.GetColorForValue( 64 ).ToArgb(), bitmap.GetPixel( 4, 2 ).ToArgb() );
				Assert.Equal( Color.FromArgb( 128, 127, 255, 0 ).ToArgb(), bitmap.Palette.Entries[ 64 ].ToArgb() );
				Assert.Equal( Color.FromArgb( 128, 0, 0, 255 ).ToArgb(), bitmap.GetPixel( 0, 0 ).ToArgb() );
				// From MaxValue up, the last stop.
				Assert.Equal( Color.FromArgb( 128, 255, 0, 0 ).ToArgb(), bitmap.GetPixel( 7, 3 ).ToArgb() );
			}

			// A width that is not a multiple of 4: each row starts at its own stride, so the hot right column stays straight.
			byte[] column = Enumerable.Range( 0, 30 ).Select( i => (byte)( i % 10 == 9 ? 255 : 0 ) ).ToArray();
			BitmapInfo narrow = HeatmapCompressedImage.FromBitmapInfo( new BitmapInfo( column, new Size( 10, 3 ), PixelFormat.Format8bppIndexed, time ) ).ToBitmapInfo();
			using( Bitmap bitmap = HeatmapColorer.CreateBitmap( narrow.Data, 10, 3 ) )
				Assert.Equal( Color.FromArgb( 128, 255, 0, 0 ).ToArgb(), bitmap.GetPixel( 9, 2 ).ToArgb() );
		}

		[Fact]
		public void RunsLongerThanAHeaderCanCountAreSplitAndShortRunsStayLiteral()
		{
			var data = new byte[ 300 ].Concat( new byte[] { 32, 32, 48 } ).ToArray();
			var source = new BitmapInfo( data, new Size( 303, 1 ), PixelFormat.Format8bppIndexed, DateTime.MinValue );

			HeatmapCompressedImage compressed = HeatmapCompressedImage.FromBitmapInfo( source );

			// The 300 zeros split into runs of 127 + 127 + 46, each a header with the high bit set
			// followed by the value 0. The trailing three bytes are too short for a run and stay
			// literal.
			Assert.Equal( new byte[] { 128 | 127, 0, 128 | 127, 0, 128 | 46, 0, 2, 2, 3 }, compressed.Data );
			// A Size of 150×1 stops decoding after 150 bytes. A lone header with no value byte
			// still gives 2 × 2 = 4 zero bytes, so the output length follows Size.
			Assert.Equal( data.Take( 150 ), new HeatmapCompressedImage { Data = compressed.Data, Size = new Size( 150, 1 ) }.ToBitmapInfo().Data );
			Assert.Equal( new byte[] { 0, 0, 0, 0 }, new HeatmapCompressedImage { Data = new byte[] { 128 | 3 }, Size = new Size( 2, 2 ) }.ToBitmapInfo().Data );
		}

		[Fact]
		public void NegativeValuesAreBlackAndOnlyIndexedBitmapsGetThePalette()
		{
			// A negative value comes out plain black. ConfigureBitmap refuses a 24-bit bitmap and
			// refuses null.
			Assert.Equal( Color.Black, new HeatmapColorer( 255 ).GetColorForValue( -1 ) );

			using( var rgb = new Bitmap( 2, 2, PixelFormat.Format24bppRgb ) )
				Assert.False( HeatmapColorer.ConfigureBitmap( rgb ) );
			Assert.False( HeatmapColorer.ConfigureBitmap( null ) );
		}
	}
}
