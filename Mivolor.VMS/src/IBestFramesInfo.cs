/*
 * Holds a time and a VideoFrame, and can split frames off through CloneWithoutFrames, GetFrames
 * and SetFrames.
 */
using System;

namespace Mivolor.VMS
{
    public interface IBestFramesInfo
    {
        DateTime Time { get; set; }
        VideoFrame Frame { get; set; }
        CameraEventInfo CloneWithoutFrames();
        CameraEventInfoFrames GetFrames();
        void SetFrames(CameraEventInfoFrames info);
    }
}
