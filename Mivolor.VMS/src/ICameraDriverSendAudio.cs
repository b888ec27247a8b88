/*
 * Adds OpenAudio and SendFrames taking AudioFrame lists, with Close coming from ICloseable.
 */
using System.Collections.Generic;

namespace Mivolor.VMS
{
    public interface ICameraDriverSendAudio : ICameraDriver, ICloseable
    {
        void OpenAudio();
        void SendFrames(List<AudioFrame> frames);
    }
}
