// Stands in for the image work of the product's recognition modules: reads the raw ProcessImage
// body that the library's TcpHelper.SendProcessImageMessage writes, and finds the dark regions of
// an image, which the stand-ins report as faces, plates and objects.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Mivolor.VMS;

namespace Mivolor.Stubs.Modules
{
	/// <summary>
	/// One dark region: its bounds in pixels and in percent of the frame, how dark it is and a
	/// descriptor (its mean brightness on an 8x8 grid).
	/// </summary>
	public class ImageRegion
	{
		public Rectangle Bounds;
		public RectangleF Percent;
		public Single Darkness;
		public Byte[] Descriptor;
	}

	public static class ImageRegions
	{
		#region Constants

		private const Int32 DARK_LUMA = 64;
		private const Int32 MIN_PIXELS = 4;
		private const Int32 GRID = 8;

		#endregion

		#region Methods

		/// <summary>
		/// Reads a ProcessImage body: data length, data, width, height, pixel format and time, all
		/// little-endian; what follows (the LPR module's last motion time) is left unread.
		/// </summary>
		public static BitmapInfo ReadProcessImageBody(Byte[] body)
		{
			var reader = new BinaryReader(new MemoryStream(body));
			var data = reader.ReadBytes(reader.ReadInt32());
			var size = new Size(reader.ReadInt32(), reader.ReadInt32());
			var pixelFormat = (PixelFormat)reader.ReadInt32();
			var time = new DateTime(reader.ReadInt64());

			return new BitmapInfo(data, size, pixelFormat, time);
		}

		/// <summary>
		/// Decodes an image file (JPEG, PNG, BMP...).
		/// </summary>
		public static BitmapInfo Decode(Byte[] imageBytes)
		{
			using (var bitmap = new Bitmap(new MemoryStream(imageBytes)))
			{
				return BitmapInfo.FromBitmap(bitmap);
			}
		}

		/// <summary>
		/// The 4-connected regions of dark pixels, in the order their first pixel comes row by row;
		/// none for an empty image.
		/// </summary>
		public static List<ImageRegion> FindDark(BitmapInfo image)
		{
			var regions = new List<ImageRegion>();
			Int32 width = image.Width, height = image.Height;
			if (width <= 0 || height <= 0 || image.Data.Length == 0)
				return regions;

			var luma = GetLuma(image);
			var seen = new Boolean[width * height];
			var queue = new Int32[width * height];

			for (var start = 0; start < luma.Length; start++)
			{
				if (seen[start] || luma[start] >= DARK_LUMA)
					continue;

				// Breadth-first fill of one region.
				Int32 head = 0, tail = 0;
				Int32 left = width, top = height, right = -1, bottom = -1;
				Int64 lumaSum = 0;
				seen[start] = true;
				queue[tail++] = start;
				while (head < tail)
				{
					var p = queue[head++];
					Int32 x = p % width, y = p / width;
					left = Math.Min(left, x);
					right = Math.Max(right, x);
					top = Math.Min(top, y);
					bottom = Math.Max(bottom, y);
					lumaSum += luma[p];

					if (x > 0) Visit(p - 1, luma, seen, queue, ref tail);
					if (x < width - 1) Visit(p + 1, luma, seen, queue, ref tail);
					if (y > 0) Visit(p - width, luma, seen, queue, ref tail);
					if (y < height - 1) Visit(p + width, luma, seen, queue, ref tail);
				}

				if (tail < MIN_PIXELS)
					continue;

				var bounds = Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
				regions.Add(new ImageRegion
				{
					Bounds = bounds,
					Percent = new RectangleF(100f * bounds.X / width, 100f * bounds.Y / height, 100f * bounds.Width / width, 100f * bounds.Height / height),
					Darkness = 1f - lumaSum / (255f * tail),
					Descriptor = GetDescriptor(luma, width, bounds),
				});
			}

			return regions;
		}

		/// <summary>
		/// How alike two descriptors are: 1 for equal ones, down to 0.
		/// </summary>
		public static Single Compare(Byte[] descriptorA, Byte[] descriptorB)
		{
			if (descriptorA.Length != descriptorB.Length || descriptorA.Length == 0)
				throw new ArgumentException("Descriptors of different kinds cannot be matched.");

			Int64 difference = 0;
			for (var i = 0; i < descriptorA.Length; i++)
				difference += Math.Abs(descriptorA[i] - descriptorB[i]);

			return 1f - difference / (255f * descriptorA.Length);
		}

		#endregion

		#region Private methods

		private static void Visit(Int32 p, Byte[] luma, Boolean[] seen, Int32[] queue, ref Int32 tail)
		{
			if (!seen[p] && luma[p] < DARK_LUMA)
			{
				seen[p] = true;
				queue[tail++] = p;
			}
		}

		private static Byte[] GetLuma(BitmapInfo image)
		{
			Int32 width = image.Width, height = image.Height;
			var channels = image.GetChannels();
			var stride = image.GetStride();
			if (channels != 1 && channels != 3 && channels != 4)
				throw new NotSupportedException("Unsupported pixel format: " + image.PixelFormat);
			if (stride < width * channels)
				throw new ArgumentException("The image data is shorter than its size.");

			var data = image.Data;
			var luma = new Byte[width * height];
			for (var y = 0; y < height; y++)
			{
				for (var x = 0; x < width; x++)
				{
					var i = y * stride + x * channels;
					// Pixels are stored blue, green, red.
					luma[y * width + x] = channels == 1
						? data[i]
						: (Byte)((data[i + 2] * 299 + data[i + 1] * 587 + data[i] * 114) / 1000);
				}
			}

			return luma;
		}

		private static Byte[] GetDescriptor(Byte[] luma, Int32 width, Rectangle bounds)
		{
			var descriptor = new Byte[GRID * GRID];
			for (var gy = 0; gy < GRID; gy++)
			{
				for (var gx = 0; gx < GRID; gx++)
				{
					// The cell of the region's bounds; at least one pixel.
					Int32 x0 = bounds.X + gx * bounds.Width / GRID, x1 = Math.Max(x0 + 1, bounds.X + (gx + 1) * bounds.Width / GRID);
					Int32 y0 = bounds.Y + gy * bounds.Height / GRID, y1 = Math.Max(y0 + 1, bounds.Y + (gy + 1) * bounds.Height / GRID);
					Int32 sum = 0, count = 0;
					for (var y = y0; y < y1; y++)
						for (var x = x0; x < x1; x++, count++)
							sum += luma[y * width + x];

					descriptor[gy * GRID + gx] = (Byte)(sum / count);
				}
			}

			return descriptor;
		}

		#endregion
	}
}
