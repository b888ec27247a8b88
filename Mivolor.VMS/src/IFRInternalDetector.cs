/*
 * Disposable per-channel, per-camera detector: raw pixel bytes with size, format and time go in,
 * and FRDetectorResult comes out.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Mivolor.VMS
{
    public interface IFRInternalDetector : IDisposable
    {
        int Channel { get; }
        Guid CameraID { get; }

        void ProcessImage(byte[] bitmapData, Size bitmapSize, PixelFormat pixelFormat, DateTime bitmapTime);
        FRDetectorResult GetResult();
    }
}
