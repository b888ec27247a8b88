/*
 * Queues frames in a fixed ring of 100 slots and drops frames when pushes outpace pops. A
 * non-essential frame is accepted only after an accepted essential frame and only until some frame
 * is dropped; after that, non-essential frames are dropped until the next essential one is
 * accepted. In SkipFrames mode each essential frame discards everything queued, while Cache and
 * SmallCache drop frames once their capacity is full. One lock guards the ring and indexes, and
 * pops reset the count of dropped frames.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;

namespace Mivolor.VMS
{
    public class RefFrameSkipper : IDisposable
    {
        private const int MAX_FRAME_COUNT = 100;

        private object _syncRoot = new object();

        private RefFullFrame[] _frameList = new RefFullFrame[MAX_FRAME_COUNT];
        private int _count = 0;
        /// <summary>
        /// True until an essential frame is accepted, and again after any drop or Close, so the
        /// first frame accepted after a gap is always essential.
        /// </summary>
        private bool _skipDependentFrames = true;
        private Mode _mode;
        /// <summary>
        /// Frames dropped since the last pop; PopFrame and PopFrames reset it even when nothing is
        /// queued.
        /// </summary>
        private int _skippedCount;
        private int _maxCacheSize;
        /// <summary>
        /// Head and tail slot indexes, both -1 when empty; they wrap at MAX_FRAME_COUNT.
        /// </summary>
        private int _firstIndex = -1;
        private int _lastIndex = -1;

        public bool IsEmpty
        {
            get { return _count == 0; }
        }

        public int Length
        {
            get
            {
                return _count;
            }
        }

        public bool IsFirstFrameEssential
        {
            get 
            {
                lock (_syncRoot) 
                { 
                    return _firstIndex != -1 && _frameList[_firstIndex].IsEssential;
                }
            }
        }

        public RefFrameSkipper(Mode mode)
        {
            _mode = mode;
            // SmallCache uses GlobalAppFlags.FrameSkipperSmallCacheSize capped at 100, so a flag
            // of 250 gives 100; the other modes use all 100 slots.
            _maxCacheSize = mode == Mode.SmallCache ? Math.Min(GlobalAppFlags.FrameSkipperSmallCacheSize, _frameList.Length) : _frameList.Length;
        }

        public void CopyAndPushFrame(RefFullFrame frame)
        {
            CopyAndPushFrame(frame, true);
        }

        public void PushFrameWithoutCoping(RefFullFrame frame)
        {
            CopyAndPushFrame(frame, false);
        }

        public RefFullFrame PopFrame()
        {
            RefFullFrame result = null;
            lock (_syncRoot)
            {
                _skippedCount = 0;
                if (_count > 0)
                {
                    // The caller takes ownership of the returned frame; the slot is nulled, so
                    // ClearList will not dispose it.
                    result = _frameList[_firstIndex];
                    _frameList[_firstIndex] = null;
                    _firstIndex++;
                    if (_firstIndex >= MAX_FRAME_COUNT)
                    {
                        _firstIndex = 0;
                    }
                    _count--;
                    if (_count == 0)
                    {
                        _firstIndex = -1;
                        _lastIndex = -1;
                    }
                }
            }
            return result;
        }

        public RefFullFrameList PopFrames(int maxCount)
        {
            List<RefFullFrame> result = new List<RefFullFrame>();
            lock (_syncRoot)
            {
                _skippedCount = 0;
                // A maxCount of zero or less returns an empty list but still resets the skipped
                // count.
                while (_count > 0 && maxCount > 0)
                {
                    result.Add(_frameList[_firstIndex]);
                    _frameList[_firstIndex] = null;
                    _firstIndex++;
                    if (_firstIndex >= MAX_FRAME_COUNT)
                    {
                        _firstIndex = 0;
                    }
                    _count--;
                    maxCount--;
                    if (_count == 0)
                    {
                        _firstIndex = -1;
                        _lastIndex = -1;
                    }
                }
            }
            return new RefFullFrameList(result);
        }

        public DateTime GetStartTime()
        {
            lock (_syncRoot)
            {
                return IsEmpty ? DateTime.MinValue : _frameList[_firstIndex].Time;
            }
        }

        public DateTime GetEndTime()
        {
            lock (_syncRoot)
            {
                return _lastIndex == -1 ? DateTime.MinValue : _frameList[_lastIndex].Time;
            }
        }

        public int GetSkippedSinceLastPopCount()
        {
            return _skippedCount;
        }

        public void Close()
        {
            lock (_syncRoot)
            {
                ClearList();
                // Forces the next accepted frame to be essential.
                _skipDependentFrames = true;
            }
        }

        public void Dispose()
        {
            Close();
        }

        private void CopyAndPushFrame(RefFullFrame frame, bool makeCopy)
        {
            lock (_syncRoot)
            {
                bool frameAdded = false;

                if (frame.IsEssential)
                {
                    if (_mode == Mode.SkipFrames)
                    {
                        // Everything queued is counted as skipped and disposed, so the queue holds
                        // only this essential frame and what follows it.
                        _skippedCount += _count;
                        ClearList();
                        AddFrame(frame, makeCopy);
                        frameAdded = true;
                        _skipDependentFrames = false;
                    }
                    else if (_count < _maxCacheSize)
                    {
                        // In cache modes an essential frame is refused when the cache is full,
                        // which also starts skipping its dependents.
                        AddFrame(frame, makeCopy);
                        frameAdded = true;
                        _skipDependentFrames = false;
                    }
                }
                else if (!_skipDependentFrames && _count < _maxCacheSize)
                {
                    // Non-essential frames need an accepted essential frame before them and free
                    // room.
                    AddFrame(frame, makeCopy);
                    frameAdded = true;
                }

                if (!frameAdded)
                {
                    _skippedCount++;
                    _skipDependentFrames = true;
                    // Without a copy the skipper owns the frame, so a dropped one is disposed
                    // here; a copied frame stays with the caller.
                    if (!makeCopy)
                    {
                        frame.Dispose();
                    }
                }
            }
        }

        private void AddFrame(RefFullFrame frame, bool makeCopy)
        {
            // AddFrame does not check capacity; callers reach it only with fewer than 100 frames
            // queued, so the tail never overwrites the head. With the head at 98 holding one
            // frame, two adds put the tail at 99 and then 0, count 3.
            if (_firstIndex == -1)
            {
                _firstIndex = 0;
            }
            _lastIndex++;
            if (_lastIndex >= MAX_FRAME_COUNT)
            {
                _lastIndex = 0;
            }
            _count++;
            if (makeCopy)
            {
                // Stores the copy returned by CreateReferenceCopy; the caller keeps its own frame.
                _frameList[_lastIndex] = (RefFullFrame)frame.CreateReferenceCopy(RefFrameSubscriber.SK);
            }
            else
            {
                _frameList[_lastIndex] = frame;
            }
        }

        private List<AudioFrame> GetAllAudio()
        {
            List<AudioFrame> result = new List<AudioFrame>();
            if (_count > 0)
            {
                int j = _firstIndex;
                for (int i = 0; i < _count; i++)
                {
                    result.AddRange(_frameList[j].AudioFrames);
                    j++;
                    if (j >= MAX_FRAME_COUNT)
                    {
                        j = 0;
                    }
                }
            }
            return result;
        }

        private void ClearList()
        {
            // Scans all slots, not just the occupied run, and disposes every frame still held.
            for (int i = 0; i < _frameList.Length; i++)
            {
                if (_frameList[i] != null)
                {
                    _frameList[i].Dispose();
                    _frameList[i] = null;
                }
            }
            _firstIndex = -1;
            _lastIndex = -1;
            _count = 0;
        }

        public enum Mode
        {
            SkipFrames,
            Cache,
            SmallCache
        }
    }
}
