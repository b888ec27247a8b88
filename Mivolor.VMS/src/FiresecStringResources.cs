/*
 * Converts FiresecEventType and FiresecSubsystemType values to display strings, and back. Outside
 * Russian culture, the display string is the enum member name. In Russian culture, event type
 * strings come from one resource, split into lines once in the static constructor, and subsystem
 * strings come from separate resources. The reverse lookups scan every enum member and return null
 * when nothing matches.
 */
using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// The value is the line index into Resources.FiresecEventTypesRus: members go in the line order
	/// of that resource. The code names no member.
	/// </summary>
	public enum FiresecEventType
	{
	}

	public static class FiresecEventTypeExtension
	{
		private static string[] _rusStrings;

		static FiresecEventTypeExtension()
		{
			// Starting with an empty array means a failed load still leaves a usable array, so
			// lookups return "?" instead of throwing.
			_rusStrings = new string[0];
			try
			{
				// With StringSplitOptions.None, empty lines are kept, so each array index stays
				// equal to its line position in the resource.
				_rusStrings = Properties.Resources.FiresecEventTypesRus.Split(new [] {Environment.NewLine}, StringSplitOptions.None);
			}
			catch (Exception e)
			{
				DebugLog.Errors.WriteError("Cannot load Firesec string resources.", e);
			}
		}

		public static string ToUserString(this FiresecEventType type)
		{
			if (!GlobalAppConfig.IsRussianCulture)
			{
				return type.ToString();
			}

			var index = (int)type;
			// Values past the last line give "?".
			if (index < _rusStrings.Length)
				return _rusStrings[index];

			return "?";
		}

		public static FiresecEventType? FromUserString(string typeString)
		{
			// The comparison uses ToUserString, so it matches member names outside Russian culture
			// and resource lines within it, ignoring case.
			foreach (FiresecEventType type in Enum.GetValues(typeof(FiresecEventType)))
			{
				if (type.ToUserString().Equals(typeString, StringComparison.CurrentCultureIgnoreCase))
				{
					return type;
				}
			}

			return null;
		}
	}

	public static class FiresecSubsystemTypeExtension
	{
		public static string ToUserString(this FiresecSubsystemType type)
		{
			if (!GlobalAppConfig.IsRussianCulture)
			{
				return type.ToString();
			}

			// In Russian culture, a subsystem value not listed here gives "?".
			if (type == FiresecSubsystemType.Common)
				return Properties.Resources.FiresecSubsystemType_Common;
			if (type == FiresecSubsystemType.System)
				return Properties.Resources.FiresecSubsystemType_System;
			if (type == FiresecSubsystemType.Security)
				return Properties.Resources.FiresecSubsystemType_Security;
			if (type == FiresecSubsystemType.ACS)
				return Properties.Resources.FiresecSubsystemType_ACS;

			return "?";
		}

		public static FiresecSubsystemType? FromUserString(string typeString)
		{
			foreach (FiresecSubsystemType type in Enum.GetValues(typeof(FiresecSubsystemType)))
			{
				if (type.ToUserString().Equals(typeString, StringComparison.CurrentCultureIgnoreCase))
				{
					return type;
				}
			}

			return null;
		}
	}
}
