/*
 * Disposable searcher whose Search returns a page plus the next page descriptor.
 */
using System.Collections.Generic;
using System;

namespace Mivolor.VMS
{
    public interface IServerArchiveObjectSearcher : IDisposable
    {
        List<ObjectSearchResult> Search(out ObjectSearchPageDescriptor nextPageDescriptor);
    }
}
