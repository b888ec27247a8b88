using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Видеофрейм.
    /// </summary>
    [Serializable]
    public class VideoFrame : BaseFrame, IVideoFrame
    {
        /// <summary>
        /// Возвращает и задает формат фрейма.
        /// </summary>
        public VideoFrameFormat Format { get; set; }

        /// <summary>
        /// Возвращает и задает тип фрейма.
        /// </summary>
        public VideoFrameType Type { get; set; }

        /// <summary>
        /// Возвращает и задает время фрейма.
        /// </summary>
        public virtual DateTime Time { get; set; }

        /// <summary>
        /// Возвращает, является ли фрейм существенно важным для декодирования видео.
        /// I-фреймы, фреймы, закодированные в JPEG, и фреймы синхронизации являются существенно важными.
        /// </summary>
        public bool IsEssential
        {
            get
            {
                // JPEG and Sync frames count as essential whatever their frame type.
                return Type == VideoFrameType.I || Format.In(VideoFrameFormat.Jpeg, VideoFrameFormat.Sync);
            }
        }

        /// <summary>
        /// Возвращает, может ли быть фрейм использован для инициализации последовательности.
        /// Фреймы, закодированные в JPEG, и фреймы синхронизации, а также I-фреймы
        /// (в формате MPEG4 - только содержащие заголовок инициализации) могут инициализировать последовательность.
        /// </summary>
        public bool CanInitializeSequence
        {
            get
            {
                // Sync is checked before the length test, so a Sync frame with short or empty data
                // still qualifies.
                if (Format == VideoFrameFormat.Sync)
                    return true;
                // At least four bytes are required because the MPEG-4 checks below read Data[0] to
                // Data[3].
                if (Data.Length < sizeof(int))
                    return false;
                if (Format == VideoFrameFormat.Jpeg)
                    return true;
                if (Type != VideoFrameType.I)
                    return false;
                if (Format == VideoFrameFormat.Mpeg4)
                {
                    // Both checks test the leading start code 00 00 01 followed by a fourth byte.
                    bool vop = Data[0] == 0 && Data[1] == 0 && Data[2] == 1 && Data[3] == 0xB0;
                    bool inf = Data[0] == 0 && Data[1] == 0 && Data[2] == 1 && Data[3] == 1;
                    // Otherwise the whole frame is scanned for the initializer byte pattern.
                    return vop || inf || Kernel.SearchPattern(Data, MPEG4_I_INITIALIZER, 0, Data.Length) != -1;
                }
                return true;
            }
        }

        /// <summary>
        /// Возвращает, может ли быть фрейм пропущен внутри потока.
        /// Фреймы, не являющиеся I-фреймами, а также фреймы JPEG и синхронизации могут быть пропущены внутри потока.
        /// </summary>
        public bool CanBeSkipped
        {
            get
            {
                // An I-frame can be dropped only if it is JPEG or Sync.
                return Type != VideoFrameType.I || Format.In(VideoFrameFormat.Jpeg, VideoFrameFormat.Sync);
            }
        }

        private static readonly byte[] MPEG4_I_INITIALIZER = new byte[] { 0, 0, 1, 0, 0, 0, 1, 0x20 };

        #region CONSTRUCTORS

        /// <summary>
        /// Создает экземпляр класса.
        /// </summary>
        public VideoFrame()
        {
        }

        /// <summary>
        /// Создает экземпляр класса с заданными параметрами.
        /// Внимание: параметр не должен быть равен null.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// В качестве параметра был указан объект со значением, равным null.
        /// </exception>
        public VideoFrame(VideoFrame frame)
            : base(frame)
        {
            Format = frame.Format;
            Type = frame.Type;
            Time = frame.Time;
        }

        #endregion

        #region CLONE

        /// <summary>
        /// Создает поверхностную копию объекта.
        /// </summary>
        /// <returns>
        /// Созданный объект.
        /// </returns>
        public override object Clone()
        {
            return new VideoFrame(this);
        }

        #endregion
    }
}
