/*
 * Turns a Pelriria event class into its localized display text by checking the known classes in
 * turn, falling back to the Unknown text for anything else.
 */
namespace Mivolor.VMS
{
    public static class PelririaEventClassExtension
    {
        public static string ToUserString(this PelririaEventClass sec)
        {
            if (sec == PelririaEventClass.Shout) return Properties.Resources.PelririaEventClass_Shout;
            if (sec == PelririaEventClass.Siren) return Properties.Resources.PelririaEventClass_Siren;
            if (sec == PelririaEventClass.Shockwave) return Properties.Resources.PelririaEventClass_Shockwave;
            if (sec == PelririaEventClass.Klaxon) return Properties.Resources.PelririaEventClass_Klaxon;
            if (sec == PelririaEventClass.Online) return Properties.Resources.PelririaEventClass_Online;
            if (sec == PelririaEventClass.Reboot) return Properties.Resources.PelririaEventClass_Reboot;
            if (sec == PelririaEventClass.Alert) return Properties.Resources.PelririaEventClass_Alert;
            // Any value not listed above, including enum members added later, shows as Unknown.
            return Properties.Resources.PelririaEventClass_Unknown;
        }
    }
}
