/*
 * Maps movement direction values to and from localized resource texts. Values other than BottomUp
 * and TopDown show the Undefined text, and strings that match neither known text parse back to
 * Undefined.
 */
namespace Mivolor.VMS
{
    public static class LPRMovementDirectionExtension
    {
        public static string ToUserString(this LPRMovementDirection type)
        {
            if (type == LPRMovementDirection.BottomUp)
                return Properties.Resources.LPRMovementDirection_BottomUp;

            if (type == LPRMovementDirection.TopDown)
                return Properties.Resources.LPRMovementDirection_TopDown;

            return Properties.Resources.LPRMovementDirection_Undefined;
        }

        /// <summary>
        /// Matching is exact and case-sensitive against the current resource texts, so the round
        /// trip only works in the same culture.
        /// </summary>
        public static LPRMovementDirection FromUserString(string userString)
        {
            if (userString == Properties.Resources.LPRMovementDirection_BottomUp)
                return LPRMovementDirection.BottomUp;

            if (userString == Properties.Resources.LPRMovementDirection_TopDown)
                return LPRMovementDirection.TopDown;

            return LPRMovementDirection.Undefined;
        }
    }
}
