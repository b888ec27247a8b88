/*
 * Video frame metadata on top of IBaseFrame: settable format, type and time, plus two read-only
 * flags.
 */
using System;

namespace Mivolor.VMS
{
    public interface IVideoFrame : IBaseFrame
    {
        VideoFrameFormat Format { get; set; }
        VideoFrameType Type { get; set; }
        DateTime Time { get; set; }
        bool IsEssential { get; }
        bool CanInitializeSequence { get; }
    }
}
