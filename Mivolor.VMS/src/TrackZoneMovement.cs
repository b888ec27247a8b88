namespace Mivolor.VMS {
    using System;
    using System.Drawing;

    /// <summary>
    /// Зона движения объекта
    /// </summary>
    [Serializable]
    public class TrackZoneMovement : TrackZone {
        /// <summary>
        /// Значение свойства <see cref="Points"/>
        /// </summary>
        private System.Collections.Generic.List<PointF> _points = new System.Collections.Generic.List<PointF>();

        /// <summary>
        /// Тип зоны
        /// </summary>
        public override TrackEventType Type => TrackEventType.ZoneMovement;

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
        /// Конструктор по умолчанию
        /// </summary>
        public TrackZoneMovement() {
        }

        /// <summary>
        /// Конструктор копии объекта
        /// </summary>
        /// <param name="zone">Объект копирования</param>
        public TrackZoneMovement( TrackZoneMovement zone ) : base( zone ) {
            // The list is copied so the zones do not share it. PointF elements are value copies.
            this.Points = zone.Points.CreateItemsCopy();
        }
        /// <summary>
        /// Получения копии объекта
        /// </summary>
        /// <returns>Копия</returns>
        public override object Clone() {
            return new TrackZoneMovement( this );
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

            TrackZoneMovement z = (TrackZoneMovement) obj;
            // Zones are equal when their point lists match under AreItemsEqual, in addition to
            // sharing an Index.
            return this.Points.AreItemsEqual( z.Points );
        }

        /// <summary>
        /// Возвращает HashCode
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode() {
            return base.GetHashCode();
        }
    }
}
