/*
 * Disposable detector fed bitmaps with their time and the last motion time, then queried through
 * GetResult.
 */
using System;
using System.Drawing;

namespace Mivolor.VMS
{
    public interface IExternalVideoDetector : IDisposable
    {
        void PerformAnalysis(Bitmap bitmap, DateTime bitmapTime, DateTime lastMotionTime);
        ExternalAnalyticsResult GetResult();
    }
}
