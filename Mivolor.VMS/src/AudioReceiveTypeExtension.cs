using System;

namespace Mivolor.VMS
{
    public enum AudioReceiveType
    {
        Default,
        SeparateStream,
        WithVideo
    }

    public static class AudioReceiveTypeExtension
    {
        public static string ToUserString(this AudioReceiveType type)
        {
            switch (type)
            {  
                case AudioReceiveType.SeparateStream:
                    return Properties.Resources.AudioReceiveType_SeparateStream;

                case AudioReceiveType.WithVideo:
                    return Properties.Resources.AudioReceiveType_WithVideo;

                // Covers Default and any value outside the named members, so every value maps to
                // some text.
                default:
                    return Properties.Resources.AudioReceiveType_Default;
            }
        }

        /// <summary>
        /// Matches the localized text without regard to case. Unknown text gives Default.
        /// </summary>
        public static AudioReceiveType FromUserString(string userString)
        {
            // Enum.GetValues returns members in value order, so if two members share a text the
            // lower one wins. A null argument matches nothing and gives Default.
            foreach (AudioReceiveType at in Enum.GetValues(typeof(AudioReceiveType)))
            {
                if (ToUserString(at).Equals(userString, StringComparison.OrdinalIgnoreCase))
                    return at;
            }

            return AudioReceiveType.Default;
        }
    }
}
