/*
 * Disposable detector fed raw pixel bytes with size, PixelFormat and timestamp, returning
 * NNDetectorResult; unlike the FR and LPR detectors it exposes no Channel.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Mivolor.VMS
{
    public interface INNInternalDetector : IDisposable
    {
        void ProcessImage(byte[] bitmapData,
                          Size bitmapSize,
                          PixelFormat pixelFormat,
                          DateTime bitmapTime);
        NNDetectorResult GetResult();
    }
}
