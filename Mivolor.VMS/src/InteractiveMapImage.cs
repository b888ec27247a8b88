namespace Mivolor.VMS {
    using System;
    using System.Linq;

    /// <summary>
    /// Изображение интерактивной карты
    /// </summary>
    [Serializable]
    public class InteractiveMapImage : ICloneable {
        /// <summary>
        /// ID карты
        /// </summary>
        public Guid MapID { get; set; }

        /// <summary>
        /// Представленный тип объекта
        /// </summary>
        public InteractiveMapImageType Type { get; set; }

        /// <summary>
        /// Данные объекта
        /// </summary>
        /// <remarks>
        /// свойство не может быть null
        /// </remarks>
        public byte[] Data {
            get { return _data; }
            // Data is never null: null becomes an empty array, so Length and SequenceEqual can be
            // used without checks.
            set { _data = value ?? new byte[ 0 ]; }
        }
        /// <summary>
        /// Значение свойства <see cref="Data"/>
        /// </summary>
        private byte[] _data = new byte[ 0 ];

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public InteractiveMapImage() { }
        /// <summary>
        /// Конструктор копии объекта
        /// </summary>
        /// <param name="image">Объект</param>
        public InteractiveMapImage( InteractiveMapImage image ) {
            if( image == null )
                throw new ArgumentNullException();

            this.MapID = image.MapID;
            this.Type = image.Type;
            // This is a deep copy of the bytes. Sharing the source array would let a change to one
            // image's data alter the other.
            this.Data = new byte[ image.Data.Length ];
            Array.Copy( image.Data, this.Data, this.Data.Length );
        }

        /// <summary>
        /// True, если объекты эквиваленты
        /// </summary>
        /// <param name="obj">Сравниваемый объект</param>
        /// <returns>True, если объекты эквиваленты</returns>
        public override bool Equals( object obj ) {
            if( this == obj ) return true;
            // Exact type match is required, so a subclass instance is never equal to a base
            // instance, in either direction.
            if( ( obj == null ) || ( this.GetType() != obj.GetType() ) ) return false;

            InteractiveMapImage b = (InteractiveMapImage) obj;
            // Image bytes are compared element by element, so two separate arrays with the same
            // content count as equal.
            return ( this.MapID == b.MapID ) &&
                ( this.Type == b.Type ) &&
                ( this.Data.SequenceEqual( b.Data ) );
        }

        /// <summary>
        /// Возвращает HashCode
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode() {
            // Only MapID feeds the hash, which stays consistent with Equals because equal objects
            // always share a MapID.
            return this.MapID.GetHashCode();
        }

        /// <summary>
        /// Получения копии объекта
        /// </summary>
        /// <returns>Копия</returns>
        public virtual object Clone() => new InteractiveMapImage( this );
    }
}
