using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
	#region Class Frame

	/// <summary>
    /// Класс для работы с фреймами видеоряда
	/// </summary>
	[Serializable]
	public sealed class Frame : VideoFrame, IFullFrame, IDeserializationCallback
    {
        #region Fields

        /// <summary>
        /// Initialized here and restored in OnDeserialization, so AudioFrames never hands out null.
        /// </summary>
        private List<AudioFrame>	_audioFrames = new List<AudioFrame>();
		/// <summary>
		/// Default speed 1 is real time; OnDeserialization also restores it when 0 is read back.
		/// </summary>
		private double				_speed = 1;
		private VideoAnalyticsResult	_vaResult;

        #endregion

        #region Properties

        /// <summary>
        /// Уникальный идентификатор камеры, ассоциированной с фреймом
        /// </summary>
        public Guid CameraID { get; set; }

        /// <summary>
		/// Время захвата фрейма
		/// </summary>
		public override DateTime Time { get; set; }

		/// <summary>
		/// Флаг - отмеченна ли камера для записи во время захвата фрейма
		/// </summary>
		public bool IsWriting { get; set; }

		/// <summary>
		/// Флаг - было ли обнаружено движение при захвате фрейма
		/// </summary>
		public bool IsMotion { get; set; }

        /// <summary>
        /// Скорость записи для фрейма (фактор re-play = real-time / played-time)
        /// </summary>
        public double Speed
        {
            get
            {
                return _speed;
            }
            set
            {
                // Speed stays in 0.2..64, so it can never be zero or negative after assignment.
                _speed = value.LimitToRange(0.2, 64.0);
            }
        }

		/// <summary>
        /// Лист аудиофреймов, ассоциированных с данным фреймом
		/// </summary>
		public List<AudioFrame> AudioFrames
		{
			get
			{
                return _audioFrames;
			}
			set
			{
				// Null is replaced by an empty list so callers can iterate without checks.
				_audioFrames = value ?? new List<AudioFrame>();
			}
		}

		/// <summary>
		/// Результат анализа
		/// </summary>
		public VideoAnalyticsResult VAResult
		{
			get
			{
				return _vaResult;
			}
			set
			{
				_vaResult = value;
			}
		}

		#endregion
		
		#region Methods

		/// <summary>
		/// Создает объект типа <see cref="Frame"/>
		/// </summary>
		public Frame()
		{
		}

		/// <summary>
		/// Конструктор объекта типа <see cref="Frame"/> на основе уже имеющегося фрейма и доп. информации
		/// </summary>
		/// <param name="frame">Фрейм видеоданных</param>
		public Frame(VideoFrame frame)
		{
			if (frame == null)
			{
				throw new ArgumentNullException();
			}

			Data	= frame.Data;
			Format	= frame.Format;
			Type	= frame.Type;
			Time	= frame.Time;
		}

        /// <summary>
        /// Конструктор объекта типа <see cref="Frame"/> на основе уже имеющегося фрейма и доп. информации
        /// </summary>
        /// <param name="frame">Фрейм видеоданных</param>
        /// <param name="cameraId">Id камеры, с которой считан фрейм</param>
        /// <param name="isWriting">Ведется ли запись выбранной камеры</param>
        /// <param name="isMotion">Есть ли на камере движение</param>
        public Frame(VideoFrame frame, Guid cameraId, bool isWriting, bool isMotion, double speed = 1.0)
		{
			if (frame == null)
			{
				throw new ArgumentNullException();
			}

			Data		= frame.Data;
			Format		= frame.Format;
			Type		= frame.Type;
			Time		= frame.Time;
            CameraID    = cameraId;
            IsWriting	= isWriting;
            IsMotion	= isMotion;
            Speed		= speed;

			// A source frame without a timestamp is stamped with the local time at construction.
			if (Time == DateTime.MinValue)
			{
				Time = DateTime.Now;
			}
		}

		/// <summary>
		/// Создает объект типа <see cref="Frame"/> на основе заранее созданного
		/// </summary>
		/// <param name="frame">Объект типа <see cref="Frame"/>, на основе которого создается новый</param>
		public Frame(Frame frame) : base(frame)
		{
            CameraID	= frame.CameraID;
            Time		= frame.Time;	
            IsWriting	= frame.IsWriting;
			IsMotion	= frame.IsMotion;
            // Audio frames are cloned one by one, so the copy owns its own list.
            AudioFrames = CollectionExtensions.CloneAllItems(frame.AudioFrames);
			Speed		= frame.Speed;
			VAResult	= (frame.VAResult != null) ? (VideoAnalyticsResult)frame.VAResult.Clone() : null;
		}

        public override object Clone()
        {
            return new Frame(this);
        }

        #endregion

        #region IDeserializationCallback Members

        public void OnDeserialization(Object sender)
        {
            if (_audioFrames == null)
            {
                _audioFrames = new List<AudioFrame>();
            }

            // A stored speed of 0 is taken as missing and reset to real time, since the setter
            // would never produce 0.
            if (_speed == 0)
            {
                _speed = 1;
            }
        }

        #endregion
    }

	#endregion
}
