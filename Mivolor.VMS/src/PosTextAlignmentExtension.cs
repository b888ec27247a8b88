/*
 * Converts PosTextAlignment to and from localized display strings. Any value other than Left maps
 * to the Right text. Any string other than the Left text, compared ignoring case, maps back to
 * Right, so Right is the fallback in both directions.
 */
using System;

namespace Mivolor.VMS
{
	public static class PosTextAlignmentExtension
	{
		public static string ToUserString(this PosTextAlignment type)
		{
			switch (type)
			{
				case PosTextAlignment.Left: return VMS.Properties.Resources.PosTextAlignment_Left;
				case PosTextAlignment.Right: return VMS.Properties.Resources.PosTextAlignment_Right;
			}

			return VMS.Properties.Resources.PosTextAlignment_Right;
		}

		public static PosTextAlignment FromUserString(string userString)
		{
			if (userString == null) throw new ArgumentNullException(); // userString is null

			if (userString.Equals(VMS.Properties.Resources.PosTextAlignment_Left, StringComparison.OrdinalIgnoreCase))
				return PosTextAlignment.Left;
			else
				return PosTextAlignment.Right;
		}
	}
}
