using System;
using System.Runtime.Serialization;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    /// <summary>
    /// Представляет состояние микрофона в контексте профиля просмотра
    /// </summary>
    [Serializable]
    public sealed class ViewProfileMicState : ICloneable
    {
        /// <summary>
        /// Идентификатор микрофона
        /// </summary>
        public Guid MicrophoneID { get; set; }

        /// <summary>
        /// Громкость в процентах
        /// </summary>
        public int Volume
        {
            get
            {
                return _volume;
            }
            set
            {
                // Out-of-range volume is clamped. For example, -10 becomes 0 and 150 becomes 100.
                // A new state starts at full volume, 100.
                _volume = value.LimitToRange(0, 100);
            }
        }
        private int _volume = 100;

        /// <summary>
        /// Возвращает или задает значение, определяющее, отключен ли звук данного микрофона
        /// </summary>
        public bool Disabled { get; set; }

        /// <summary>
        /// Инициализирует новый экземпляр класса ViewProfileMicState
        /// </summary>
        public ViewProfileMicState() {}

        /// <summary>
        /// Инициализирует новый объект типа ViewProfileMicState
        /// </summary>
        private ViewProfileMicState(ViewProfileMicState state)
        {
            if (state == null)
                throw new ArgumentNullException();

            MicrophoneID = state.MicrophoneID;
            Volume = state.Volume;
            Disabled = state.Disabled;
        }

        /// <summary>
        /// Определяет равность текущего объекта аргументу
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            ViewProfileMicState other = (ViewProfileMicState)obj;
            return
                MicrophoneID == other.MicrophoneID &&
                Volume == other.Volume &&
                Disabled == other.Disabled;
        }

        /// <summary>
        /// Возвращает хэш-код данного объекта
        /// </summary>
        public override int GetHashCode()
        {
            // The hash uses only MicrophoneID, a subset of the compared fields, so equal states
            // always hash alike.
            return MicrophoneID.GetHashCode();
        }

        /// <summary>
        /// Создает копию данного объекта
        /// </summary>
        public object Clone()
        {
            return new ViewProfileMicState(this);
        }

        #region Внутренние методы

        /// <summary>
        /// Вызывается автоматически после десериализации
        /// </summary>
        [OnDeserialized()]
        private void OnDeserialized(StreamingContext context)
        {
        }

        #endregion
    }
}
