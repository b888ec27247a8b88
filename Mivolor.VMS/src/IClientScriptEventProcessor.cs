/*
 * Disposable handler that receives CameraEvent objects one at a time.
 */
using System;

namespace Mivolor.VMS
{
    public interface IClientScriptEventProcessor : IDisposable
    {
        void ProcessEvent(CameraEvent cameraEvent);
    }
}
