/*
 * Names three text encoding choices: Default, ASCII and UTF8, numbered zero to two.
 */
using System.Reflection;

namespace Mivolor.VMS
{
    [Obfuscation(Exclude = true)]
    public enum HttpEncodingType
    {
        Default,
        ASCII,
        UTF8,
    }
}
