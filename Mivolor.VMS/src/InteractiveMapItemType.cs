/*
 * Four item kinds for interactive maps; Camera is zero, MapTransition three.
 */
using System.Reflection;

namespace Mivolor.VMS
{
    [Obfuscation(Exclude = true)]
    public enum InteractiveMapItemType
    {
        Camera,
        Microphone,
        UserAction,
        MapTransition
    }
}
