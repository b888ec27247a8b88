/*
 * A single intercom device kind, which is therefore also the zero default.
 */
using System.Reflection;

namespace Mivolor.VMS
{
    [Obfuscation(Exclude = true)]
    public enum IntercomDeviceType
    {
        BasIP,
    }
}
