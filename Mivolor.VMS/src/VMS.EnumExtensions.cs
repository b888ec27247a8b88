/*
 * Gives the pixel size of each archive recompression preset and reads a video frame type out of a
 * content-type string.
 */
using Mivolor.VMS.Properties;
using System;

#pragma warning disable 1591

namespace Mivolor.VMS
{
	/// <summary>
	/// 0 is no recompression (GetWidth and GetHeight give 0), so the sizes start at 1.
	/// </summary>
	public enum ArchiveRecompression
	{
		Jpeg_640x480 = 1,
		Jpeg_480x360 = 2,
		Jpeg_320x240 = 3,
		Jpeg_240x180 = 4,
		Jpeg_160x120 = 5
	}

	public static class ArchiveRecompressionExtension
	{
		/// <summary>
		/// Width and height come from separate chains that must stay in step. A new preset needs a
		/// branch in both, or it reports 0 like no recompression.
		/// </summary>
		public static int GetWidth(this ArchiveRecompression recompression)
		{
			if (recompression == ArchiveRecompression.Jpeg_640x480)
				return 640;

			if (recompression == ArchiveRecompression.Jpeg_480x360)
				return 480;

			if (recompression == ArchiveRecompression.Jpeg_320x240)
				return 320;

			if (recompression == ArchiveRecompression.Jpeg_240x180)
				return 240;

			if (recompression == ArchiveRecompression.Jpeg_160x120)
				return 160;

			return 0;
		}

		public static int GetHeight(this ArchiveRecompression recompression)
		{
			if (recompression == ArchiveRecompression.Jpeg_640x480)
				return 480;

			if (recompression == ArchiveRecompression.Jpeg_480x360)
				return 360;

			if (recompression == ArchiveRecompression.Jpeg_320x240)
				return 240;

			if (recompression == ArchiveRecompression.Jpeg_240x180)
				return 180;

			if (recompression == ArchiveRecompression.Jpeg_160x120)
				return 120;

			return 0;
		}
	}

	public static class VideoFrameTypeExtension
	{
		public static VideoFrameType FromContentType(string contentType)
		{
			if (string.IsNullOrEmpty(contentType))
				return VideoFrameType.Unknown;

			// Only the value after "type=" is parsed. Enum.TryParse is case-sensitive here and
			// also accepts a number, so "type=1" yields the member with value 1.
			var typeString = Kernel.ExtractValueFromString(contentType, "type=");

			var type = VideoFrameType.Unknown;
			Enum.TryParse(typeString, out type);

			return type;
		}
	}
}
