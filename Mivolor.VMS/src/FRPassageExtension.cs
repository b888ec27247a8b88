/*
 * Defines the passage direction for face recognition and converts it to and from localized display
 * text. FromUserString uses exact ordinal string equality, so case matters, and any unknown or
 * null text maps to None.
 */
namespace Mivolor.VMS
{
    public enum FRPassage
    {
        None,
        Entrance,
        Exit
    }

    public static class FRPassageExtension
    {
        public static string ToUserString(this FRPassage type)
        {
            if (type == FRPassage.Entrance)
            {
                return Properties.Resources.FRPassage_Entrance;
            }
            if (type == FRPassage.Exit)
            {
                return Properties.Resources.FRPassage_Exit;
            }

            // None and any undefined value both show the None text.
            return Properties.Resources.FRPassage_None;
        }

        public static FRPassage FromUserString(string userString)
        {
            if (userString == Properties.Resources.FRPassage_Entrance)
            {
                return FRPassage.Entrance;
            }
            if (userString == Properties.Resources.FRPassage_Exit)
            {
                return FRPassage.Exit;
            }

            return FRPassage.None;
        }

	}
}
