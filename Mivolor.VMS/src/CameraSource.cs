/*
 * Holds one camera stream's settings: resolution text, compression, frame rate, protocol and extra
 * URL parameters. Setters normalize their input, and Clone copies through the private copy
 * constructor, so the copy's values pass through the same setters. GetResolutionFactor and
 * GetCompressionFactor turn the settings into integer weights. For resolution, a named format is
 * first mapped to a "WxH" string by DecodeResolutionName, then the digits are parsed.
 * GetSourceByFlag picks the first or second source from a list.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	[Serializable]
	public sealed class CameraSource : ICloneable
	{
		public string Resolution
		{
			get { return _resolution; }
			// The value is passed through Kernel.CutString with a limit of 32 before it is stored.
			set { _resolution = Kernel.CutString(value,32); }
		}

		public ImageCompression Compression { get; set; }

		public int Fps
		{
			get { return _fps; }
			set
			{
				// Out-of-range input falls back to DefaultFps instead of throwing: 75 or -1
				// becomes 0, while 60 is kept.
				if (value < 0 || value > MaxFramesPerSecond)
					_fps = DefaultFps;
				else
					_fps = value;
			}
		}

		public CameraProtocol Protocol { get; set; }

		public string UrlParams
		{
			get { return _urlParams; }
			// Null is stored as an empty string, so Equals compares strings and never null.
			set { _urlParams = value != null ? value : String.Empty; }
		}

		public bool IsDefaultResolutionUsed
		{
			get { return Resolution == DefaultResolution; }
		}

		public bool IsDefaultCompressionUsed
		{
			get { return Compression == ImageCompression.Default; }
		}

		/// <summary>
		/// Any value below 1 counts as default, which covers 0, the value the Fps setter stores for
		/// out-of-range input.
		/// </summary>
		public bool IsDefaultFpsUsed { get { return Fps < 1; } }

		public bool IsDefaultCodecUsed { get { return Protocol.IsDefaultCodecUsed(); } }

		public const int MaxFramesPerSecond = 60;
		public const int DefaultFps = 0;
		public const string DefaultResolution = "";

		public const int SourceSwitchWidthMainOnly = 0;
		public const int DefaultSourceSwitchWidth = 640;
		public const int SourceSwitchWidthSecondOnly = 2000;

		private string  _resolution = String.Empty;
		private int     _fps;
		private string  _urlParams = String.Empty;

		public CameraSource()
		{
			Compression = ImageCompression.Default;
			Protocol    = CameraProtocol.Rtsp;
		}

		/// <summary>
		/// Copies through the public setters, so each value is checked again by the same rules.
		/// </summary>
		private CameraSource(CameraSource source)
		{
			if (source == null)
				throw new System.ArgumentNullException();

			Resolution  = source.Resolution;
			Compression = source.Compression;
			Fps         = source.Fps;
			Protocol    = source.Protocol;
			UrlParams   = source.UrlParams;
		}

		public override bool Equals(object obj)
		{
			if (Object.ReferenceEquals(this,obj))
				return true;
			// Requires an exact type match, so a subclass instance never equals a base instance.
			if (obj == null || GetType() != obj.GetType())
				return false;

			CameraSource         source = (CameraSource)obj;
			return Resolution  == source.Resolution  &&
				   Compression == source.Compression &&
				   Fps         == source.Fps         &&
				   Protocol    == source.Protocol    &&
				   UrlParams   == source.UrlParams;
		}

		public override int GetHashCode()
		{
			// Uses only Resolution and Compression, a subset of the fields Equals compares, so
			// equal objects always share a hash.
			return Resolution.GetHashCode() ^ Compression.GetHashCode();
		}

		public object Clone()
		{
			return new CameraSource(this);
		}

		/// <summary>
		/// Returns 0 for the default resolution, 1310 for "full" and 480 for "half"
		/// (case-insensitive). Otherwise it reads width and height around the first 'x' and returns
		/// width*height/1000. For example "VGA" decodes to "640x480", and 307200/1000 gives 307.
		/// When no number pair can be read, it returns 20.
		/// </summary>
		public int GetResolutionFactor()
		{
			if (IsDefaultResolutionUsed)
				return 0;

			string  resolution = Resolution;

			if (resolution.Equals("full", StringComparison.OrdinalIgnoreCase))
				return 1310;
			if (resolution.Equals("half", StringComparison.OrdinalIgnoreCase))
				return 480;

			DecodeResolutionName(ref resolution);

			// IndexOf(char) is case-sensitive, so "1280X720" has no match here and returns 20.
			int index = resolution.IndexOf('x');

			if (index != -1)
			{
				string  widthString = String.Empty;
				// Walks left from the 'x' and prepends digits until it meets a non-digit, so
				// "cam1280x720" still yields "1280".
				for (int i = index - 1;i >= 0;i--)
				{
					if (resolution[i] < '0' || resolution[i] > '9')
						break;
					widthString = resolution[i].ToString() + widthString;
				} 

				string  heightString = String.Empty;
				// Walks right and stops at the first non-digit, so "1280x720p" yields "720".
				for (int i = index + 1;i < resolution.Length;i++)
				{
					if (resolution[i] < '0' || resolution[i] > '9')
						break;
					heightString += resolution[i].ToString();
				}
				int     width  = 0;
				int     height = 0;
				// If either side collected no digits or too many for an int, TryParse fails and
				// the fallback of 20 is returned.
				if (Int32.TryParse(widthString, out width) &&
					Int32.TryParse(heightString, out height))
				{
					return width * height / 1000;
				}
			}
			return 20;
		}

		/// <summary>
		/// High gives 0, Medium 10 and Low 20. Default and any other value give 0.
		/// </summary>
		public int GetCompressionFactor()
		{
			switch (Compression)
			{
				case ImageCompression.High:
					return 0;
				case ImageCompression.Medium:
					return 10;
				case ImageCompression.Low:
					return 20;
				default:
					break;
			}
			return 0;
		}

		/// <summary>
		/// Returns null for a null or empty list. With baseSource set, or with only one entry, it
		/// returns the first entry; otherwise it returns the second. Later entries are never
		/// chosen.
		/// </summary>
		public static CameraSource GetSourceByFlag(List<CameraSource> sources,
												   bool               baseSource)
		{
			if (sources == null || sources.Count == 0)
				return null;
			if (baseSource || sources.Count == 1)
				return sources[0];

			return sources[1];
		}

		/// <summary>
		/// Maps common format names to "WxH" strings, ignoring case. Unknown names are left
		/// unchanged. The table is rebuilt on every call.
		/// </summary>
		private static void DecodeResolutionName(ref string  resolution)
		{
			Dictionary<string,string>   namesTable = new Dictionary<string,string>(StringComparer.OrdinalIgnoreCase);

			namesTable.Add("SQCIF", "128x96");

			namesTable.Add("QQVGA", "160x120");
			
			namesTable.Add("QCIF",  "176x144");

			namesTable.Add("QVGA",  "320x240");

			namesTable.Add("CIF",   "352x288");

			namesTable.Add("VGA",   "640x480");

			namesTable.Add("2CIF",  "704x288");

			namesTable.Add("D1",    "720x576");

			namesTable.Add("4CIF",  "704x576");

			namesTable.Add("WXGA",  "800x480");

			namesTable.Add("SVGA",  "800x600");

			namesTable.Add("XGA",   "1024x768");

			namesTable.Add("720p",  "1280x720");

			namesTable.Add("SXGA",  "1280x1024");

			namesTable.Add("16CIF", "1408x1152");

			namesTable.Add("UXGA",  "1600x1200");

			namesTable.Add("1080p", "1920x1080");

			if (namesTable.ContainsKey(resolution))
				resolution = namesTable[resolution];
		}
	}
}
