/*
 * Disposable detector tied to a channel and a camera Guid; it takes raw pixel bytes with size,
 * format and timestamp and returns WNREventInfo lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace Mivolor.VMS
{
    public interface IWNRInternalDetector : IDisposable
    {
        int Channel { get; }
        Guid CameraID { get; }

        void ProcessImage(byte[] bitmapData,
                          Size bitmapSize,
                          PixelFormat pixelFormat,
                          DateTime bitmapTime);
        List<WNREventInfo> GetResult();
    }
}
