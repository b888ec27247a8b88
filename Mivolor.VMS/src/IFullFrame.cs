/*
 * A full frame: video data plus camera ID, writing, motion and speed state, and attached audio
 * frames.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    public interface IFullFrame : IVideoFrame, IBaseFrame
    {
        Guid CameraID { get; set; }
        bool IsWriting { get; set; }
        bool IsMotion { get; set; }
        double Speed { get; set; }

        List<AudioFrame> AudioFrames { get; set; }
    }
}
