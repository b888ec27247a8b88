namespace Mivolor.VMS {
    using System;
    using System.Drawing;

    /// <summary>
    /// Зона долого нахождения
    /// </summary>
    [Serializable]
    public class TrackZoneLongStay : TrackZone {
        /// <summary>
        /// Значение свойства <see cref="Points"/>
        /// </summary>
        private System.Collections.Generic.List<PointF> _points = new System.Collections.Generic.List<PointF>();

        /// <summary>
        /// Значение свойства <see cref="StaySeconds"/>
        /// </summary>
        private int _staySeconds = 30;

        /// <summary>
        /// Значение свойства <see cref="FadeTimeMs"/>
        /// </summary>
        private int _fadeTimeMs = 1000;

        /// <summary>
        /// Тип зоны
        /// </summary>
        public override TrackEventType Type => TrackEventType.ZoneLongStay;

        /// <summary>
        /// Перечень точек описывающих зону
        /// </summary>
        /// <remarks>
        /// Свойство не может быть null
        /// </remarks>
        public System.Collections.Generic.List<PointF> Points {
            get { return _points; }
            // Points is never null: a null assignment becomes an empty list.
            set { _points = ( value != null ) ? value : new System.Collections.Generic.List<PointF>(); }
        }

        /// <summary>
        /// Время удержания зоны (в секундах). Превышение этого периода - детектится
        /// </summary>
        public int StaySeconds {
            get { return _staySeconds; }
            // The value is clamped to between 1 second and 24*3600 = 86400 seconds, which is one
            // day. A value of 0 is stored as 1.
            set { _staySeconds = VariousExtensions.LimitToRange( value, 1, 24 * 3600 ); }
        }

        /// <summary>
        /// Время убывания зоны (в миллисекундах) до минимального видимого уровня прозрачности
        /// </summary>
        /// <remarks>
        /// 100 >= значение <![CDATA[<=]]> 10000
        /// </remarks>
        public int FadeTimeMs {
            get { return _fadeTimeMs; }
            // The value is clamped to 100..10000 ms. For example, 50 becomes 100 and 20000 becomes
            // 10000.
            set { _fadeTimeMs = VariousExtensions.LimitToRange( value, 100, 10000 ); }
        }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public TrackZoneLongStay() {
        }
        /// <summary>
        /// Конструктор копии объекта
        /// </summary>
        /// <param name="zone">Объект копирования</param>
        public TrackZoneLongStay( TrackZoneLongStay zone ) : base( zone ) {
            // The point list is copied, so the zones do not share one list. PointF is a struct, so
            // the copied elements are independent values.
            this.Points = zone.Points.CreateItemsCopy();
            this.StaySeconds = zone.StaySeconds;
            this.FadeTimeMs = zone.FadeTimeMs;
        }
        /// <summary>
        /// Получения копии объекта
        /// </summary>
        /// <returns>Копия</returns>
        public override object Clone() {
            return new TrackZoneLongStay( this );
        }

        /// <summary>
        /// True, если объекты эквиваленты
        /// </summary>
        /// <param name="obj">Сравниваемый объект</param>
        /// <returns>True, если объекты эквиваленты</returns>
        public override bool Equals( object obj ) {
            // The base check covers the exact type and Index, which makes the cast below safe.
            if ( !base.Equals( obj ) )
                return false;

            TrackZoneLongStay z = (TrackZoneLongStay) obj;
            // Equality compares the points and StaySeconds.
            return this.Points.AreItemsEqual( z.Points ) &&
                this.StaySeconds == z.StaySeconds;
        }

        /// <summary>
        /// Возвращает HashCode
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode() {
            // The hash comes from Index alone, matching the base. This holds because equal zones
            // always share an Index.
            return base.GetHashCode();
        }
    }
}
