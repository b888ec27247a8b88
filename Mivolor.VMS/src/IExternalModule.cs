/*
 * Creates per-camera video detectors given an IApiContext, and supplies an editor control.
 */
using System;

namespace Mivolor.VMS
{
    public interface IExternalModule
    {
        IExternalVideoDetector CreateVideoDetector(IApiContext context, Guid cameraId);
        IExternalModuleEditControl GetEditControl();
    }
}
