namespace Mivolor.VMS {
    using System;
    using System.Drawing;
    using System.Runtime.Serialization;

    /// <summary>
    /// Класс элемента интерактивной карты
    /// </summary>
    [Serializable]
    public class InteractiveMapItem : ICloneable {
        /// <summary>
        /// Значение свойства <see cref="Angle"/>
        /// </summary>
        private float _angle;
        /// <summary>
        /// Значение свойства <see cref="X"/>
        /// </summary>
        private float _x;

        /// <summary>
        /// Значение свойства <see cref="Y"/>
        /// </summary>
        private float _y;

        /// <summary>
        /// ID карты
        /// </summary>
        public Guid MapID { get; set; }

        /// <summary>
        /// ID объекта
        /// </summary>
        public Guid ObjectID { get; set; }

        /// <summary>
        /// Тип объекта
        /// </summary>
        public InteractiveMapItemType Type { get; set; }

        /// <summary>
        /// X-Координата объекта
        /// </summary>
        public float X {
            get { return _x; }
            // X is clamped to 0..100 rather than rejected. For example, -5 is stored as 0 and 130
            // as 100.
            set { _x = VariousExtensions.LimitToRange( value, 0, 100 ); }
        }

        /// <summary>
        /// Y-Координата объекта
        /// </summary>
        public float Y {
            get { return _y; }
            // Y is clamped to 0..100 in the same way as X.
            set { _y = VariousExtensions.LimitToRange( value, 0, 100 ); }
        }

        /// <summary>
        /// Угол объекта
        /// </summary>
        public float Angle {
            get { return _angle; }
            // Angle is clamped to 0..360, not wrapped. A value of 370 becomes 360, not 10.
            set { _angle = VariousExtensions.LimitToRange( value, 0, 360 ); }
        }

        /// <summary>
        /// Множитель размера объекта
        /// </summary>
        public float SizeFactor {
            get { return _sizeFactor; }
            // SizeFactor is clamped to 0.1..10, so it can never be zero or negative. A value of 0
            // is stored as 0.1.
            set { _sizeFactor = VariousExtensions.LimitToRange( value, 0.1f, 10 ); }
        }
        /// <summary>
        /// Значение свойства <see cref="SizeFactor"/>
        /// </summary>
        private float _sizeFactor = 1;

        /// <summary>
        /// Цвет объекта
        /// </summary>
        public System.Drawing.Color Color {
            get { return _color; }
            set {
                // A colour with zero alpha is stored as fully opaque with the same RGB. For
                // example, ARGB(0,10,20,30) becomes (255,10,20,30), so an item can never be
                // invisible.
                _color = value.A != 0 ?
                    value : Color.FromArgb( 255, value.R, value.G, value.B );
            }
        }

        /// <summary>
        /// Значение свойства <see cref="Color"/>
        /// </summary>
        private System.Drawing.Color _color = System.Drawing.Color.Black;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public InteractiveMapItem() { }

        /// <summary>
        /// Конструктор копии объекта
        /// </summary>
        /// <param name="item">Образец объекта для копирования</param>
        public InteractiveMapItem( InteractiveMapItem item ) {
            if( item == null )
                throw new ArgumentNullException();

            this.MapID = item.MapID;
            this.ObjectID = item.ObjectID;
            this.Type = item.Type;
            // Coordinates go through the setters, so the copy gets the same clamping as the
            // source. The values are already in range, so nothing changes.
            this.X = item.X;
            this.Y = item.Y;
            this.Angle = item.Angle;
            this.SizeFactor = item.SizeFactor;
            this.Color = item.Color;
        }

        /// <summary>
        /// True, если объекты эквиваленты
        /// </summary>
        /// <param name="obj">Сравниваемый объект</param>
        /// <returns>True, если объекты эквиваленты</returns>
        public override bool Equals( object obj ) {
            if( this == obj ) return true;
            if( ( obj == null ) || ( this.GetType() != obj.GetType() ) ) return false;

            InteractiveMapItem item = (InteractiveMapItem) obj;
            // Float fields are compared with exact ==, so values that differ only by rounding make
            // the items unequal.
            return ( this.MapID == item.MapID ) &&
                ( this.ObjectID == item.ObjectID ) &&
                ( this.Type == item.Type ) &&
                ( this.X == item.X ) &&
                ( this.Y == item.Y ) &&
                ( this.Angle == item.Angle ) &&
                ( this.SizeFactor == item.SizeFactor ) &&
                ( this.Color == item.Color );
        }

        /// <summary>
        /// Возвращает HashCode
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode() {
            // Only MapID feeds the hash, so all items on one map share a bucket. This is still
            // consistent with Equals.
            return this.MapID.GetHashCode();
        }

        /// <summary>
        /// Получения копии объекта
        /// </summary>
        /// <returns>Копия</returns>
        public virtual object Clone() => new InteractiveMapItem( this );

        /// <summary>
        /// Метод десериализации объекта
        /// </summary>
        /// <param name="context">Контекст сериализации</param>
        /// <remarks>
        /// Для обратной совместимости
        /// </remarks>
        [OnDeserialized]
        private void OnDeserialized( StreamingContext context ) {
            // Data serialized before Color existed deserializes with Color.Empty. This replaces it
            // with the Black default that the field initializer would have set.
            if ( this._color == Color.Empty ) this._color = Color.Black;
        }
    }
}
