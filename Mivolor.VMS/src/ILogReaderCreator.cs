/*
 * Factory with one method that produces an ILogReader.
 */
using System.Reflection;

namespace Mivolor.VMS
{
    [Obfuscation(Exclude = true)]
    public interface ILogReaderCreator
    {
        ILogReader CreateReader();
    }
}
