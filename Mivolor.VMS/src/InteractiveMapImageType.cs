/*
 * Map image format: Jpeg, value zero, or Png, value one.
 */
using System.Reflection;

namespace Mivolor.VMS
{
    [Obfuscation(Exclude = true)]
    public enum InteractiveMapImageType
    {
        Jpeg,
        Png
    }
}
