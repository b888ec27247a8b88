/*
 * Converts fisheye display modes to localized text and back. FromUserString tries each mode
 * against ToUserString, ignoring case in the current culture, and falls back to None when nothing
 * matches.
 */
using System;

namespace Mivolor.VMS
{
	public static class FishEyeModeExtension
	{
		public static string ToUserString(this FishEyeMode type)
		{
			if (type == FishEyeMode.S2_180)
			{
				return Properties.Resources.FishEyeMode_S2_180;
			}
			if (type == FishEyeMode.S4_90)
			{
				return Properties.Resources.FishEyeMode_S4_90;
			}
			if (type == FishEyeMode.S1_90)
			{
				return Properties.Resources.FishEyeMode_S1_90;
			}

			// None and any mode not matched above share this text.
			return Properties.Resources.FishEyeMode_None;
		}

		public static FishEyeMode FromUserString(string typeString)
		{
			foreach (FishEyeMode mode in Enum.GetValues(typeof(FishEyeMode)))
			{
				if (ToUserString(mode).Equals(typeString, StringComparison.CurrentCultureIgnoreCase))
				{
					return mode;
				}
			}

			return FishEyeMode.None;
		}

	}
}
