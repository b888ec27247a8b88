/*
 * Returns lists of CameraDetectResult, reports IsFinished, and can be closed.
 */
using System.Collections.Generic;

namespace Mivolor.VMS
{
    public interface ICameraDetector
    {
        List<CameraDetectResult> GetResults();
        void Close();
        bool IsFinished { get; }
    }
}
