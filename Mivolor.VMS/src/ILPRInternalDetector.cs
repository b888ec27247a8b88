/*
 * Disposable per-channel detector that takes raw pixel bytes with size and format and returns
 * LPREventInfo lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace Mivolor.VMS
{
    public interface ILPRInternalDetector : IDisposable
    {
        int Channel { get; }

        void ProcessImage(byte[] bitmapData,
                          Size bitmapSize,
                          PixelFormat pixelFormat);
        /// <summary>
        /// This overload also passes the frame time and the last motion time; the shorter one
        /// passes neither.
        /// </summary>
        void ProcessImage(byte[] bitmapData,
                          Size bitmapSize,
                          PixelFormat pixelFormat,
                          DateTime bitmapTime, DateTime lastMotionTime);
        List<LPREventInfo> GetResult();
    }
}
