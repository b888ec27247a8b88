using System;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    /// <summary>
    /// Позиция PTZ в абсолютной системе координат
    /// </summary>
    [Serializable]
    public struct PtzAbsolutePosition
    {
        public static readonly PtzAbsolutePosition Empty;

        /// <summary>
        /// Панорамирование (горизонтальная ось), от -360 до 360 градусов
        /// </summary>
        public float Pan
        {
            get { return _pan; }
            set { _pan = value.LimitToRange(-360f, 360f); }
        }
        private float _pan;

        /// <summary>
        /// Наклон (вертикальная ось), от -360 до 360 градусов
        /// </summary>
        public float Tilt
        {
            get { return _tilt; }
            set { _tilt = value.LimitToRange(-360f, 360f); }
        }
        private float _tilt;

        /// <summary>
        /// Зум, от 0 до 100%
        /// </summary>
        public float Zoom
        {
            get { return _zoom; }
            set { _zoom = value.LimitToRange(0f, 100f); }
        }
        private float _zoom;

        /// <summary>
        /// Возвращает значение, определяющее, является ли данная структура пустой
        /// </summary>
        public bool IsEmpty
        {
            // A position at 0,0,0 counts as empty, so a real home position at pan 0, tilt 0 and
            // zoom 0 cannot be told apart from Empty.
            get { return Pan == 0 && Tilt == 0 && Zoom == 0; }
        }

        #region Конструктор

        /// <summary>
        /// Инициализирует новый объект типа PtzAbsolutePosition
        /// </summary>
        public PtzAbsolutePosition(float pan, float tilt, float zoom)
        {
            // The constructor applies the same clamping as the setters. For example, (400, -500,
            // 150) is stored as (360, -360, 100).
            _pan = pan.LimitToRange(-360f, 360f);
            _tilt = tilt.LimitToRange(-360f, 360f);
            _zoom = zoom.LimitToRange(0f, 100f);
        }

        #endregion

        #region Члены класса Object

        /// <summary>
        /// Возвращает значение, показывающее, равен ли данный экземпляр заданному объекту типа System.Object
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != typeof(PtzAbsolutePosition))
                return false;

            PtzAbsolutePosition pos = (PtzAbsolutePosition)obj;

            // Floats are compared exactly, so positions that differ by rounding error are not
            // equal.
            return Pan == pos.Pan && Tilt == pos.Tilt && Zoom == pos.Zoom;
        }

        /// <summary>
        /// Возвращает хэш-код данного объекта
        /// </summary>
        public override int GetHashCode()
        {
            // The hash comes from the default ValueType implementation and is not derived from the
            // rounded comparison in Equals.
            return base.GetHashCode();
        }

        #endregion

        /// <summary>
        /// Возвращает значение, определяющее, равны ли объекты
        /// </summary>
        public static bool operator ==(PtzAbsolutePosition p1, PtzAbsolutePosition p2)
        {
            return p1.Equals(p2);
        }

        /// <summary>
        /// Возвращает значение, определяющее, различны ли объекты
        /// </summary>
        public static bool operator !=(PtzAbsolutePosition p1, PtzAbsolutePosition p2)
        {
            return !p1.Equals(p2);
        }
    }
}
