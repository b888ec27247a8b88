namespace Mivolor.VMS {
    using System;
    using System.Drawing;

    /// <summary>
    /// Линия пересечения
    /// </summary>
    [Serializable]
    public class TrackLineCross : TrackZone {
        /// <summary>
        /// Тип зоны
        /// </summary>
        public override TrackEventType Type => TrackEventType.LineCross;

        /// <summary>
        /// Направление пересечения линии
        /// </summary>
        public bool? IsFirstDirection { get; set; }

        /// <summary>
        /// Первая точка линии
        /// </summary>
        public PointF FirstPoint { get; set; }

        /// <summary>
        /// Вторая точка линии
        /// </summary>
        public PointF SecondPoint { get; set; }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public TrackLineCross() {
        }

        /// <summary>
        /// Конструктор копии объекта
        /// </summary>
        /// <param name="zone">Объект копирования</param>
        public TrackLineCross( TrackLineCross zone ) : base( zone ) {
            // A null direction is carried over as null, not as false. PointF values are structs,
            // so assigning them copies them.
            this.IsFirstDirection = zone.IsFirstDirection;
            this.FirstPoint = zone.FirstPoint;
            this.SecondPoint = zone.SecondPoint;
        }
        /// <summary>
        /// Получения копии объекта
        /// </summary>
        /// <returns>Копия</returns>
        public override object Clone() {
            return new TrackLineCross( this );
        }

        /// <summary>
        /// True, если объекты эквиваленты
        /// </summary>
        /// <param name="obj">Сравниваемый объект</param>
        /// <returns>True, если объекты эквиваленты</returns>
        public override bool Equals( object obj ) {
            // The base check covers the exact type and Index, which makes the cast below safe.
            if( !base.Equals( obj ) )
                return false;

            TrackLineCross z = (TrackLineCross) obj;
            // Lifted == on bool? treats two nulls as equal, and null as unequal to either true or
            // false.
            return this.IsFirstDirection == z.IsFirstDirection
                && this.FirstPoint == z.FirstPoint
                && this.SecondPoint == z.SecondPoint;
        }

        /// <summary>
        /// Возвращает HashCode
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode() {
            // The hash comes from Index alone, consistent with Equals.
            return base.GetHashCode();
        }
    }
}
