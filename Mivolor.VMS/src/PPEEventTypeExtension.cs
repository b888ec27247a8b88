/*
 * Converts event types to localised display strings and back. ToUserString maps each listed type
 * to its resource string and anything else to "?". FromUserString walks the enum values, renders
 * each with ToUserString and returns the first whose text matches the input, so the two methods
 * rely on the same resource strings and on the current culture.
 */
using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// Extension methods для типов событий
	/// </summary>
	public static class PPEEventTypeExtension
	{
		/// <summary>
		/// Возвращает строку, описывающую тип события
		/// </summary>
		public static string ToUserString(this PPEEventType type)
		{
			if( type == PPEEventType.HumanInZone ) {
				return Properties.Resources.PPEEventType_HumanInZone;
			} else if( type == PPEEventType.SafetyViolation ) {
				return Properties.Resources.PPEEventType_SafetyViolation;
			} else if( type == PPEEventType.StaffZoneActive ) {
				return Properties.Resources.PPEEventType_StaffZoneActive;
			} else if( type == PPEEventType.StaffZoneInactive ) {
				return Properties.Resources.PPEEventType_StaffZoneInactive;
			} else if( type == PPEEventType.WeaponDetected ) {
				return Properties.Resources.PPEEventType_WeaponDetected;
			} else if( type == PPEEventType.SmokeDetected ) {
				return Properties.Resources.PPEEventType_SmokeDetected;
			} else if( type == PPEEventType.FireDetected ) {
				return Properties.Resources.PPEEventType_FireDetected;
			} else if( type == PPEEventType.PackageDetected ) {
				return Properties.Resources.PPEEventType_PackageDetected;
			} else if( type == PPEEventType.PhoneEmerged ) {
				return Properties.Resources.PPEEventType_PhoneEmerged;
			} else if( type == PPEEventType.PhoneLost ) {
				return Properties.Resources.PPEEventType_PhoneLost;
			} else if( type == PPEEventType.PeopleActionDetected ) {
				return Properties.Resources.PPEEventType_PeopleActionDetected;
			} else if( type == PPEEventType.PeopleActionResolved ) {
				return Properties.Resources.PPEEventType_PeopleActionResolved;
			} else if( type == PPEEventType.PeopleFallDetected ) {
				return Properties.Resources.PPEEventType_PeopleFallDetected;
			} else {
				// Any enum value not matched above, and any out-of-range value cast to the enum,
				// yields "?".
				return "?";
			}
		}

		/// <summary>
		/// Конвертирует строку, содержащую описание типа события в тип
		/// </summary>
		public static PPEEventType FromUserString(string userString)
		{
			foreach( PPEEventType type in Enum.GetValues(typeof(PPEEventType)) ) {
				// The match ignores case under the current culture, so a string produced by
				// ToUserString converts back as long as the resources and the culture stay the
				// same between the two calls.
				if( string.Compare(ToUserString(type), userString, StringComparison.CurrentCultureIgnoreCase) == 0 ) {
					return type;
				}
			}
			// Input that matches no type falls back to HumanInZone, and callers cannot tell this
			// apart from a real HumanInZone match.
			return PPEEventType.HumanInZone;
		}
	}
}
