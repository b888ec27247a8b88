/*
 * Maps passage values to and from localized resource texts. Any value other than Entrance or Exit
 * shows the None text, and any unmatched string parses to None.
 */
namespace Mivolor.VMS
{
    public static class LPRPassageExtension
    {
        public static string ToUserString(this LPRPassage type)
        {
            if (type == LPRPassage.Entrance)
                return Properties.Resources.LPRPassage_Entrance;

            if (type == LPRPassage.Exit)
                return Properties.Resources.LPRPassage_Exit;

            return Properties.Resources.LPRPassage_None;
        }

        /// <summary>
        /// Exact, case-sensitive comparison with the current resource texts.
        /// </summary>
        public static LPRPassage FromUserString(string userString)
        {
            if (userString == Properties.Resources.LPRPassage_Entrance)
                return LPRPassage.Entrance;

            if (userString == Properties.Resources.LPRPassage_Exit)
                return LPRPassage.Exit;

            return LPRPassage.None;
        }
    }
}
