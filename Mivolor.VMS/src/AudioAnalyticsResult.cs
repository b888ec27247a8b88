using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class AudioAnalyticsResult : ICloneable
    {
        // Interval between `LoudSound` detects
        private const int DETECTION_EXPIRE_TIME_MS = 1000;

        #region Прочти меня

        // Если нужно добавить к `AudioAnalyticsResult` новое поле, скопируйте соответствующий код
        // методов `Equals`, `GetHashCode`, конструктора копирования и метода `Clone`, изменив
        // его в соответствии с добавляемым полем.

        #endregion

        /// <summary>
        /// Get or set camera ID.
        /// </summary>
        public Guid CameraID { get; set; }

        /// <summary>
        /// Get or set the time of the analytics results.
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Gets or sets the indication that the frame is a key-frame.
        /// </summary>
        public bool IsKeyFrame { get; set; }

        /// <summary>
        /// Gets or sets the indication that audio recording is of a loud sound.
        /// </summary>
        public bool IsLoudSound { get; set; }

        /// <summary>
        /// Gets or sets an integral sound level.
        /// </summary>
        public double SoundLevel { get; set; }

        /// <summary>
        /// Whether the result is not analytics. Dual of <see cref="IsAnalytics"/>.
        /// </summary>
        public bool IsEmpty => !IsLoudSound;

        /// <summary>
        /// Whether the result is analytics. Dual of <see cref="IsEmpty"/>.
        /// </summary>
        public bool IsAnalytics => IsLoudSound;


        /// <summary>
        /// Initializes a new instance of the <see cref="AudioAnalyticsResult"/> class.
        /// </summary>
        public AudioAnalyticsResult()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AudioAnalyticsResult"/> class
        /// by cloning the specified <paramref name="aaResult"/>.
        /// </summary>
        /// <param name="aaResult">
        /// An audio analytics result to clone.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="aaResult"/> is a null reference (Nothing in Visual Basic).
        /// </exception>
        public AudioAnalyticsResult(AudioAnalyticsResult aaResult)
        {
            // The copy is flat; every field is a value type.
            if (aaResult == null) throw new ArgumentNullException();

            CameraID = aaResult.CameraID;
            Time = aaResult.Time;
            IsKeyFrame = aaResult.IsKeyFrame;

            IsLoudSound = aaResult.IsLoudSound;
            SoundLevel = aaResult.SoundLevel;
        }

        /// <summary>
        /// Determines whether the specified <paramref name="obj"/> is of the same type as
        /// the current instance and has the same field values.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Если параметр `obj` имеет неподходящий тип или является null ссылкой, то, значит,
            // текущий и данный объекты не могут быть эквивалентными.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            // Safe cast, since the check above ensures obj has exactly this runtime type.
            var otherAA = (AudioAnalyticsResult)obj;
            return CameraID == otherAA.CameraID &&
                   Time == otherAA.Time &&
                   IsKeyFrame == otherAA.IsKeyFrame &&
                   IsLoudSound == otherAA.IsLoudSound &&
                   SoundLevel == otherAA.SoundLevel;
        }

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        /// <returns>
        /// A hash code for the current instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes only CameraID, which Equals also compares, so equal objects always hash the
            // same.
            return CameraID.GetHashCode();
        }

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        public virtual object Clone()
        {
            return new AudioAnalyticsResult(this);
        }


        /// <summary>
        /// Reports true only for LoudSound while IsLoudSound is set; every other event type gives
        /// false.
        /// </summary>
        public bool IsEvent(CameraEventType type)
        {
            return type == CameraEventType.LoudSound && IsLoudSound;
        }

        /// <summary>
        /// Builds the list by asking IsEvent for each supported type, so a type only shows up here
        /// after it is added to the array below. The result is empty when no event holds.
        /// </summary>
        public List<CameraEventType> GetEvents()
        {
            List<CameraEventType> res = new List<CameraEventType>();
            foreach (var t in new CameraEventType[] {
                CameraEventType.LoudSound
            })
            {
                if (this.IsEvent(t))
                {
                    res.Add(t);
                }
            }
            return res;
        }

        /// <summary>
        /// Always false, so these results are never written as events.
        /// </summary>
        public bool CanBeWrote()
        {
            return false;
        }

        /// <summary>
        /// Always null; an audio result has no extra event info.
        /// </summary>
        public CameraEventInfo GetEventInfo(CameraEventType eventType)
        {
            return null;
        }

        /// <summary>
        /// Every event type shares the time of the result itself.
        /// </summary>
        public DateTime GetEventTime(CameraEventType eventType)
        {
            return Time;
        }

        /// <summary>
        /// Compares against the local clock, so lastDetectTime should also be local time.
        /// </summary>
        public static bool IsExpired(DateTime lastDetectTime)
        {
            return IsExpired(lastDetectTime, DateTime.Now);
        }

        public static bool IsExpired(DateTime lastDetectTime, DateTime currentTime)
        {
            // Strictly greater: a detection exactly 1000 ms old is not yet expired, 1001 ms is. A
            // lastDetectTime later than currentTime gives a negative span and never expires.
            return (currentTime - lastDetectTime).TotalMilliseconds > DETECTION_EXPIRE_TIME_MS;
        }
    }
}
