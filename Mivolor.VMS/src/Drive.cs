/*
 * Describes a storage drive by name with its total and free sizes, and clones through a private
 * copy constructor. The static SpaceToString formats a byte count with a binary-scaled unit.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public sealed class Drive : INamed, ICloneable
	{
		public string Name
		{
			get { return _name; }
			set
			{
				// Name rejects null, so it is always a string.
				if (value == null)
					throw new ArgumentNullException();

				_name = value;
			}
		}

		public long TotalSize { get; set; }

		public long FreeSize { get; set; }

		private string _name = String.Empty;

		public Drive()
		{
		}

		private Drive(Drive drive)
		{
			if (drive == null)
				throw new ArgumentNullException();

			Name = drive.Name;
			TotalSize = drive.TotalSize;
			FreeSize = drive.FreeSize;
		}

		public object Clone()
		{
			return new Drive(this);
		}

		/// <summary>
		/// Divides by 1024 until the value drops below 1024 and prints it with two decimals plus
		/// the unit's user string. For example, 1536 becomes "1.50" with the KByte unit. Terabytes
		/// is the largest unit, so larger values stay in TB.
		/// </summary>
		public static string SpaceToString(double space)
		{
			if (space < 1024)
				return space.ToString("f2") + " " + DiskSizeUnit.Byte.ToUserString();
			space /= 1024.0;
			if (space < 1024)
				return space.ToString("f2") + " " + DiskSizeUnit.KByte.ToUserString();
			space /= 1024.0;
			if (space < 1024)
				return space.ToString("f2") + " " + DiskSizeUnit.MByte.ToUserString();
			space /= 1024.0;
			if (space < 1024)
				return space.ToString("f2") + " " + DiskSizeUnit.GByte.ToUserString();
			space /= 1024.0;
			return space.ToString("f2") + " " + DiskSizeUnit.TByte.ToUserString();
		}
	}
}
