/*
 * Converts PPE object types and PPE network types to localized display text and back. Each
 * ToUserString switches over the named values and returns "?" for any other value. Each
 * FromUserString returns the first enum value whose display text matches the input, ignoring case
 * under the current culture. When the input is null or matches nothing, it falls back to Person or
 * Type1.
 */
using System;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	public static class PPEObjectTypeExtension
	{
        public static String ToUserString (this PPEObjectType type)
        {
            switch (type)
            {
                case PPEObjectType.Person:
                    return Resources.PPEObjectType_Person;
                case PPEObjectType.Weapon:
                    return Resources.PPEObjectType_Weapon;
                case PPEObjectType.Smoke:
                    return Resources.PPEObjectType_Smoke;
                case PPEObjectType.Fire:
                    return Resources.PPEObjectType_Fire;
                case PPEObjectType.Phone:
                    return Resources.PPEObjectType_Phone;

                default:
                    return "?";
            }
        }

        public static PPEObjectType FromUserString (string userString)
        {
            // Null input skips the search, because calling Equals on a null string would throw.
            if (userString != null)
            {
                foreach (PPEObjectType value in Enum.GetValues (typeof (PPEObjectType)))
                {
                    // If two values share a display text, the one listed first by Enum.GetValues
                    // wins.
                    if (userString.Equals (value.ToUserString (), StringComparison.CurrentCultureIgnoreCase))
                        return value;
                }
            }

            return PPEObjectType.Person;
        }
    }


	public static class PPENetworkTypeExtension
    {
        public static String ToUserString (this PPENetworkType type)
        {
            switch (type)
            {
				case PPENetworkType.Type1:
                    return Resources.PPENetworkType_Type1;
				case PPENetworkType.Type2:
					return Resources.PPENetworkType_Type2;

                default:
                    return "?";
            }
        }

        /// <summary>
        /// Same lookup as for object types, run over PPENetworkType, with Type1 as the fallback.
        /// </summary>
        public static PPENetworkType FromUserString (string userString)
        {
            if (userString != null)
            {
                foreach (PPENetworkType value in Enum.GetValues (typeof (PPENetworkType)))
                {
                    if (userString.Equals (value.ToUserString (), StringComparison.CurrentCultureIgnoreCase))
                        return value;
                }
            }

            return PPENetworkType.Type1;
        }
    }
}
