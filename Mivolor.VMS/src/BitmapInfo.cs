/*
 * Holds raw pixel bytes with their size, pixel format and a timestamp, usually copied out of a
 * GDI+ Bitmap by FromBitmap. Rows are laid out one after another, so stride and channel count are
 * derived from the byte length, height and format rather than stored. The copy constructor and
 * Clone give the copy its own byte array, so changing one buffer leaves the other unchanged.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Mivolor.VMS
{
	/// <summary>
	/// Данные битового образа.
	/// Свойства Width и Height добавлены для читаемости кода.
	/// </summary>
	[Serializable]
	public class BitmapInfo : ICloneable
	{
		public byte[] Data {
			get { return _data; }
			// Null is replaced by an empty array, so Data.Length can be read without a null check.
			set { _data = value ?? new byte[0]; }
		}
		public Size Size { get; set; }
		public PixelFormat PixelFormat { get; set; }
		public DateTime Time { get; set; }

		public int Width { get { return Size.Width; } }
		public int Height { get { return Size.Height; } }

		private byte[] _data = new byte[0];

		public BitmapInfo()
		{
		}

		public BitmapInfo(byte[] data, Size size, PixelFormat pixelFormat, DateTime time)
		{
			Data = data;
			Size = size;
			PixelFormat = pixelFormat;
			Time = time;
		}
		public BitmapInfo(BitmapInfo bitmapInfo)
		{
			if (bitmapInfo == null)
				throw new ArgumentNullException();

			Data = new byte[bitmapInfo.Data.Length];
			Array.Copy(bitmapInfo.Data, Data, Data.Length);
			Size = bitmapInfo.Size;
			PixelFormat = bitmapInfo.PixelFormat;
			Time = bitmapInfo.Time;
		}

		public object Clone()
		{
			return new BitmapInfo(this);
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			if (obj == null || GetType() != obj.GetType())
				return false;

			BitmapInfo bi = (BitmapInfo)obj;

			// Data is compared by reference, so equality requires the very same array instance.
			return object.Equals(Data, bi.Data) &&
				Size == bi.Size &&
				PixelFormat == bi.PixelFormat &&
				Time == bi.Time;
		}

		public override int GetHashCode()
		{
			// Only Size is hashed, which stays consistent with Equals because equal objects have
			// equal sizes.
			return Size.GetHashCode();
		}

		public int GetStride()
		{
			if (Size.Height == 0)
				return 0;
			// For example, 1,228,800 bytes over 480 rows gives a stride of 2560. A height of zero
			// returns 0 to avoid dividing by zero.
			return Data.Length / Size.Height;
		}

		public int GetChannels()
		{
			// Bits per pixel divided by 8; for example, Format24bppRgb gives 3.
			return Image.GetPixelFormatSize(PixelFormat) / 8;
		}

		public static BitmapInfo FromBitmap(Bitmap bitmap)
		{
			if (bitmap == null)
				throw new ArgumentNullException();

			BitmapData bitmapData = null;
			try
			{
				bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Size.Width, bitmap.Size.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
				// The buffer is sized from the locked stride, so any row padding in the source is
				// kept.
				byte[] data = new byte[bitmapData.Stride * bitmapData.Height];
				Marshal.Copy(bitmapData.Scan0, data, 0, data.Length);

				return new BitmapInfo(data, bitmap.Size, bitmap.PixelFormat, DateTime.Now);
			}
			finally
			{
				// Bits are unlocked only if LockBits succeeded, and this happens whether or not
				// the copy throws.
				if (bitmapData != null)
					bitmap.UnlockBits(bitmapData);
			}
		}
	}
}
