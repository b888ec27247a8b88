/*
 * Start a filtered select, then read messages in batches through ReadNext100.
 */
using System.Collections.Generic;

namespace Mivolor.VMS
{
    public interface ILogReader
    {
        void StartSelect(LogMessageFilter filter);
        List<LogMessage> ReadNext100();        
        void Close();
    }
}
