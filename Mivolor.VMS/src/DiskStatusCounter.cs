/*
 * Tracks frame and byte write rates for one disk at a time. Frame calls add to per-window totals,
 * and once at least a second has passed since the window began, the next call pushes those totals
 * into _fpsCounter and _bpsCounter. GetStatus reads their averages. Changing the disk ID, calling
 * SetError or calling Clear resets all state. Every public method takes _syncRoot.
 */
using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Подсчитывает параметры записи на диск
    /// </summary>
    public class DiskStatusCounter
    {
        private object _syncRoot = new object();

        private DateTime _lastCountTime;
        private Guid _diskId;
        private bool _isError;

        private int _currentBps;
        private int _currentFps;

        private AverageValueCounter _fpsCounter = new AverageValueCounter(10);
        private AverageValueCounter _bpsCounter = new AverageValueCounter(10);

        public DiskStatus GetStatus()
        {
            // Reading status never closes a window, so the averages change only when frame, error
            // or update calls arrive.
            lock(_syncRoot)
            {
                // Bytes are divided by 1000, so an average of 250000 bytes is reported as 250.0.
                return new DiskStatus
                           {
                               ID = _diskId,
                               IsError = _isError,
                               FpsWrote = (int)_fpsCounter.GetAverage(),
                               KbpsWrote = (double)_bpsCounter.GetAverage()/1000
                           };
            }
        }

        public void AddFrameInfo(Guid diskId, int frameSizeBytes)
        {
            lock(_syncRoot)
            {
                // The window rolls over before this frame is added, so the frame counts toward the
                // new window.
                UpdateAndClearError(diskId);

                _currentFps++;
                // A negative size adds no bytes, but the frame is still counted.
                _currentBps += Math.Max(frameSizeBytes, 0);
            }
        }

        public void AddFramesInfo(Guid diskId, int frameCount, int framesSizeBytes)
        {
            lock(_syncRoot)
            {
                UpdateAndClearError(diskId);

                // The whole batch is ignored if either the count or the size is zero or negative.
                if(frameCount > 0 && framesSizeBytes > 0)
                {
                    _currentFps += frameCount;
                    _currentBps += framesSizeBytes;
                }
            }
        }

        public void UpdateAndClearError(Guid diskId)
        {
            // The lock is re-entered when this is called from AddFrameInfo, which Monitor allows.
            lock(_syncRoot)
            {
                InitIfNeed(diskId);

                // Windows close only when a call arrives. After a five-second gap, the next call
                // pushes one total rather than five.
                if((DateTime.Now - _lastCountTime).TotalSeconds >= 1.0)
                {
                    _fpsCounter.AddValue(_currentFps);
                    _bpsCounter.AddValue(_currentBps);

                    _currentFps = 0;
                    _currentBps = 0;
                    _isError = false;

                    _lastCountTime = DateTime.Now;
                }
            }
        }

        public void SetError(Guid diskId)
        {
            lock(_syncRoot)
            {
                InitIfNeed(diskId);

                _currentFps = 0;
                _currentBps = 0;
                // The flag stays set until a later window rollover, because _lastCountTime is left
                // unchanged here.
                _isError = true;

                _fpsCounter.Clear();
                _bpsCounter.Clear();
            }
        }

        public void Clear()
        {
            lock(_syncRoot)
            {
                _currentFps = 0;
                _currentBps = 0;
                _isError = false;

                _diskId = Guid.Empty;
                _lastCountTime = DateTime.MinValue;

                _fpsCounter.Clear();
                _bpsCounter.Clear();
            }
        }

        private void InitIfNeed(Guid diskId)
        {
            if(diskId != _diskId)
            {
                _currentFps = 0;
                _currentBps = 0;
                _isError = false;

                _diskId = diskId;
                _lastCountTime = DateTime.Now;

                _fpsCounter.Clear();
                _bpsCounter.Clear();
            }
        }
    }
}
