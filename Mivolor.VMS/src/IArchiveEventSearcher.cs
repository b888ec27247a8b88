/*
 * Exposes batches of CameraEvent results, a finished flag and Close.
 */
using System.Collections.Generic;

namespace Mivolor.VMS
{
    public interface IArchiveEventSearcher
    {
        List<CameraEvent> GetResults();
        void Close();
        bool IsFinished { get; }
    }
}
