/*
 * Converts PPEAnchorPoint values to localized display strings from the resources, and converts
 * such strings back to values.
 */
using System;

namespace Mivolor.VMS
{
    public static class PPEAnchorPointExtension
    {
        public static string ToUserString(this PPEAnchorPoint type)
        {
            switch (type)
            {
                case PPEAnchorPoint.Center:
                    return Properties.Resources.PPEAnchorPoint_Center;

                case PPEAnchorPoint.Upper:
                    return Properties.Resources.PPEAnchorPoint_Upper;

                case PPEAnchorPoint.Bottom:
                    return Properties.Resources.PPEAnchorPoint_Bottom;

                case PPEAnchorPoint.CenterPoint:
                    return Properties.Resources.PPEAnchorPoint_CenterPoint;

                case PPEAnchorPoint.UpperLeftAngle:
                    return Properties.Resources.PPEAnchorPoint_UpperLeftAngle;

                case PPEAnchorPoint.UpperRightAngle:
                    return Properties.Resources.PPEAnchorPoint_UpperRightAngle;

                case PPEAnchorPoint.BottomLeftAngle:
                    return Properties.Resources.PPEAnchorPoint_BottomLeftAngle;

                case PPEAnchorPoint.BottomRightAngle:
                    return Properties.Resources.PPEAnchorPoint_BottomRightAngle;

                // Any value without a case here displays as a question mark.
                default:
                    return "?";
            }
        }

        /// <summary>
        /// Reverse lookup: compares the text with each value's ToUserString using current-culture,
        /// case-insensitive rules and returns the first match in Enum.GetValues order. If two
        /// values share the same display text, the earlier one wins. Null or unmatched text yields
        /// Center instead of an error.
        /// </summary>
        public static PPEAnchorPoint FromUserString(string userString)
        {
            if (userString != null)
            {
                foreach (PPEAnchorPoint type in Enum.GetValues(typeof(PPEAnchorPoint)))
                {
                    if (userString.Equals(type.ToUserString(), StringComparison.CurrentCultureIgnoreCase))
                    {
                        return type;
                    }
                }
            }

            return PPEAnchorPoint.Center;
        }
    }
}
