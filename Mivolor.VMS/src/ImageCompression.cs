/*
 * Explicit values run backwards: High is 0, Medium 1, Low 2, Default 3.
 */
using System.Reflection;

namespace Mivolor.VMS
{
    [Obfuscation(Exclude = true)]
    public enum ImageCompression
    {
        Default = 3,
        Low = 2,
        Medium = 1,
        High = 0
    }
}
