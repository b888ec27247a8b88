/*
 * Same shape as the event searcher, but each GetResults call also hands back the next page
 * descriptor.
 */
using System.Collections.Generic;

namespace Mivolor.VMS
{
    public interface IArchiveObjectSearcher    
    {
        List<ObjectSearchResult> GetResults(out ObjectSearchPageDescriptor nextPageDescriptor);
        void Close();
        bool IsFinished { get; }
    }
}
