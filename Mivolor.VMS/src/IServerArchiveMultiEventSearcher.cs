/*
 * Disposable searcher: PopResults returns CameraEvent lists, while IsFinished and Exception report
 * how the search ended.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    public interface IServerArchiveMultiEventSearcher : IDisposable
    {
        bool IsFinished { get; }
        Exception Exception { get; }

        List<CameraEvent> PopResults();
    }
}
