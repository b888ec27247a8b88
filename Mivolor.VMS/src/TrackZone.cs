namespace Mivolor.VMS {
    using System;

    /// <summary>
    /// Описание зоны видеоаналитики
    /// </summary>
    [Serializable]
    public abstract class TrackZone : ICloneable {
        /// <summary>
        /// This backs Index, which is the only state the base class holds.
        /// </summary>
        private int _index;

        /// <summary>
        /// Тип зоны
        /// </summary>
        public abstract TrackEventType Type { get; }

        /// <summary>
        /// Создает копию объекта
        /// </summary>
        /// <returns>Копия объекта</returns>
        public abstract object Clone();

        /// <summary>
        /// Порядковый номер
        /// </summary>
        public int Index {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public TrackZone() { }

        /// <summary>
        /// Конструктор копии объекта
        /// </summary>
        /// <param name="zone">Объект для копирования</param>
        public TrackZone( TrackZone zone ) {
            if( zone == null )
                throw new ArgumentNullException();

            // Derived copy constructors call this first, so Index is always copied before their
            // own fields.
            this.Index = zone.Index;
        }

        /// <summary>
        /// True, если объекты эквиваленты
        /// </summary>
        /// <param name="obj">Сравниваемый объект</param>
        /// <returns>True, если объекты эквиваленты</returns>
        public override bool Equals( object obj ) {
            if( this == obj ) return true;
            // Exact runtime type match is required, so zones of different kinds with the same
            // Index are never equal. Derived Equals overrides rely on this before they cast.
            if( ( obj == null ) || ( this.GetType() != obj.GetType() ) ) return false;

            TrackZone z = (TrackZone) obj;
            return ( this.Index == z.Index );
        }

        /// <summary>
        /// Возвращает HashCode
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode() {
            // Index is used as the hash, so every derived zone with equal state hashes equal.
            return this.Index;
        }
    }
}
