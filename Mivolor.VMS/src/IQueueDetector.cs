/*
 * Disposable analyzer fed timestamped Bitmaps, returning QueueAnalyticsResult on request.
 */
using System;
using System.Drawing;

namespace Mivolor.VMS
{
    public interface IQueueDetector : IDisposable
    {
        void PerformBitmapAnalysis(Bitmap bitmap, DateTime bitmapTime);
        QueueAnalyticsResult GetResult();
    }
}
