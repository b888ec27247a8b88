/*
 * Takes CameraEventInfo lists in and hands a list back; also disposable.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    public interface ICameraEventInfoProcessor : IDisposable
    {
        void ProcessResult(List<CameraEventInfo> results);
        List<CameraEventInfo> GetResult();
    }
}
