/*
 * CanProcess screens a URI; Process answers an HttpListenerContext and is also handed a cancel
 * event.
 */
using System.Net;
using System.Threading;

namespace Mivolor.VMS
{
    public interface IHttpRequestResponder
    {
        bool CanProcess(string uri);
        void Process(HttpListenerContext context, ManualResetEvent cancelEvent);
    }
}
