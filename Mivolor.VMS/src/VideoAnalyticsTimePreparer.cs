/*
 * For cameras that use server-side motion detection and write motion rectangles, keeps the times
 * of the latest frames, at most 50. A lock guards the list.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    public class VideoAnalyticsTimePreparer
    {
        public void ProcessFrameIfNeed(IVideoFrame frame, Camera camera)
        {
            if (frame == null || camera == null)
                throw new ArgumentNullException();

            if (camera.MotionType == MotionDetectorType.Server && camera.GetMotionWriteRects())
            {
                lock (_syncRoot)
                {
                    // When the list is full, the oldest time is removed first. After 51 frames,
                    // the list holds frames 2 through 51.
                    if (_frameTimes.Count >= MAX_LENGTH)
                        _frameTimes.RemoveAt(0);

                    _frameTimes.Add(frame.Time);
                }
            }
        }

        public void Reset()
        {
            lock (_syncRoot)
            {
                _frameTimes.Clear();
            }
        }

        object _syncRoot = new object();

        const int MAX_DIFFERENCE_MS = 500;
        const int MAX_LENGTH = 50;
        List<DateTime> _frameTimes = new List<DateTime>();
    }
}
