/*
 * Severity levels from Debug, zero, up to Error, three.
 */
using System.Reflection;

namespace Mivolor.VMS
{
    [Obfuscation(Exclude = true)]
    public enum LogMessageType
    {
        Debug,
        Information,
        Warning,
        Error
    }
}
