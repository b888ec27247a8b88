using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivolor.VMS
{
    /// <summary>
    /// Очередь кадров для передачи по сети, пропускающая зависимые кадры при переполнении
    /// </summary>
    public class FrameSkipper
    {
        /// <summary>
        /// Максимальное число кадров, которое можно добавить.
        /// </summary>
        private const int MAX_FRAME_COUNT = 100;

        /// <summary>
        /// Объект, который используется для блокировок
        /// </summary>
        private object _syncRoot = new object();

        /// <summary>
        /// Список кадров
        /// </summary>
        private List<Frame> _frameList = new List<Frame>();

        /// <summary>
        /// Признак того, что зависимые кадры нужно пропускать до того момента, пока
        /// в список не будет добавлен независимый кадр
        /// </summary>
        private bool _skipDependentFrames = true;

        #region Свойства

        /// <summary>
        /// Возвращает признак того, что данный объект пустой
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                lock(_syncRoot)
                {
                    return _frameList.Count == 0;
                }
            }
        }

        /// <summary>
        /// Возвращает число кадров в очереди
        /// </summary>
        public int Length
        {
            get
            {
                lock (_syncRoot)
                {
                    return _frameList.Count;
                }
            }
        }

        /// <summary>
        /// Возвращает признак того,
        /// что первый кадр в очереди является существенным
        /// </summary>
        public bool IsFirstFrameEssential
        {
            get
            {
                lock (_syncRoot)
                {
                    return _frameList.Count > 0 && _frameList[0].IsEssential;
                }
            }
        }

        #endregion

        #region Методы

        /// <summary>
        /// Извлекает кадр из очереди
        /// </summary>
        public Frame PopFrame()
        {
            Frame frameInfo = null;

            lock (_syncRoot)
            {
                if (_frameList.Count > 0)
                {
                    frameInfo = _frameList[0];
                    _frameList.RemoveAt(0);
                }
            }

            return frameInfo;
        }

        /// <summary>
        /// Добавляет кадр в очередь
        /// </summary>
        public void PushFrame(Frame frame)
        {
            lock (_syncRoot)
            {
                // A key frame can be decoded alone, so all queued frames are dropped as stale and
                // sending restarts from this frame.
                if (frame.IsEssential)
                {
                    // Существенный кадр добавляется всегда - очищая предварительно очередь.
                    _frameList.Clear();
                    _frameList.Add(frame);
                    _skipDependentFrames = false;
                }
                else
                {
                    if (_skipDependentFrames == false)
                    {
                        // When the queue is full, the overflowing dependent frame is dropped and
                        // so is every dependent frame after it until the next key frame. Without
                        // that, later frames would reference missing ones.
                        if (_frameList.Count < MAX_FRAME_COUNT)
                        {
                            _frameList.Add(frame);
                        }
                        else
                        {
                            // Предел размера очереди достигнут - зависимые кадры
                            // пропускаются до прихода следующего существенного кадра.
                            _skipDependentFrames = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Добавляет кадр в очередь с прикреплением аудио кадров.
        /// </summary>
        public void PushFrameCombineAudio_TestOnly(Frame frame)
        {
            lock (_syncRoot)
            {
                if (frame.IsEssential)
                {
                    // Существенный кадр добавляется всегда - очищая предварительно очередь.
                    var audio = GetAllAudio();

                    // Приклеиваем все аудиофреймы к видеофрейму
                    if (audio.Count > 0)
                        frame.AudioFrames.InsertRange(0, audio);

                    _frameList.Clear();
                    _frameList.Add(frame);
                    _skipDependentFrames = false;
                }
                else
                {
                    if (_skipDependentFrames == false)
                    {
                        if (_frameList.Count < MAX_FRAME_COUNT)
                        {
                            _frameList.Add(frame);
                        }
                        else
                        {
                            // Предел размера очереди достигнут - зависимые кадры
                            // пропускаются до прихода следующего существенного кадра.
                            _skipDependentFrames = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Возвращает время начала интервала, фреймы которого содержит данный объект
        /// </summary>
        public DateTime GetStartTime()
        {
            lock (_syncRoot)
            {
                // IsEmpty takes the same lock again. This works because Monitor locks are
                // re-entrant on the same thread.
                return IsEmpty ? DateTime.MinValue : _frameList[0].Time;
            }
        }

        /// <summary>
        /// Возвращает время конца интервала, фреймы которого содержит данный объект
        /// </summary>
        public DateTime GetEndTime()
        {
            lock (_syncRoot)
            {
                return IsEmpty ? DateTime.MinValue : _frameList[_frameList.Count - 1].Time;
            }
        }

        /// <summary>
        /// Очищает очередь
        /// </summary>
        public void Close()
        {
            lock (_syncRoot)
            {
                _frameList.Clear();
                // After Close, dependent frames are ignored until a key frame arrives, the same as
                // in a new object.
                _skipDependentFrames = true;
            }
        }

        #endregion

        private List<AudioFrame> GetAllAudio()
        {
            // This gathers audio in queue order and must be called while holding _syncRoot.
            var temp = new List<AudioFrame>();

            foreach (var frame in _frameList)
            {
                temp.AddRange(frame.AudioFrames);
            }

            return temp;
        }
    }
}
