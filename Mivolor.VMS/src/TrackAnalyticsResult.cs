namespace Mivolor.VMS {
    using System;

    /// <summary>
    /// Результат анализ видео аналитикой
    /// </summary>
    [Serializable]
    public class TrackAnalyticsResult : ICloneable {
        /// <summary>
        /// Значение свойства <see cref="Blobs"/>
        /// </summary>
        private System.Collections.Generic.List<VideoAnalyticsBlob> _blobs = new System.Collections.Generic.List<VideoAnalyticsBlob>() ;
        /// <summary>
        /// Значение свойства <see cref="Events"/>
        /// </summary>
        private System.Collections.Generic.List<TrackEventInfo> _events = new System.Collections.Generic.List<TrackEventInfo>();

        /// <summary>
        /// Перечень блобов
        /// </summary>
        /// <remarks>
        /// Свойство не может быть null
        /// </remarks>
        public System.Collections.Generic.List<VideoAnalyticsBlob> Blobs {
            get { return _blobs; }
            // Blobs is never null: a null assignment becomes an empty list.
            set { _blobs = ( value != null ) ? value : new System.Collections.Generic.List<VideoAnalyticsBlob>(); }
        }

        /// <summary>
        /// Перечень событий
        /// </summary>
        /// <remarks>
        /// Свойство не может быть null
        /// </remarks>
        public System.Collections.Generic.List<TrackEventInfo> Events {
            get { return _events; }
            // Events is never null: a null assignment becomes an empty list.
            set { _events = ( value != null ) ? value : new System.Collections.Generic.List<TrackEventInfo>(); }
        }

        /// <summary>
        /// True, если объект не содержит значений
        /// </summary>
        public bool IsEmpty => this.Blobs.Count == 0 && this.Events.Count == 0;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public TrackAnalyticsResult() {}

        /// <summary>
        /// Конструктор копии объекта
        /// </summary>
        /// <param name="result">Объект для копирования</param>
        public TrackAnalyticsResult( TrackAnalyticsResult result ) {
            if( result == null )
                throw new ArgumentNullException();

            // Blobs and events are cloned item by item, so the copy owns independent objects. The
            // "as" cast means a different list type from CloneAllItems would arrive as null and be
            // turned into an empty list by the setter.
            this.Blobs = result.Blobs.CloneAllItems() as System.Collections.Generic.List<VideoAnalyticsBlob>;
            this.Events = result.Events.CloneAllItems() as System.Collections.Generic.List<TrackEventInfo>;
        }

        /// <summary>
        /// Создает копию объекта
        /// </summary>
        /// <returns>Копия объекта</returns>
        public object Clone() {
            return new TrackAnalyticsResult( this );
        }

        /// <summary>
        /// True, если объекты эквиваленты
        /// </summary>
        /// <param name="obj">Сравниваемый объект</param>
        /// <returns>True, если объекты эквиваленты</returns>
        public override bool Equals( object obj ) {
            if( this == obj ) return true;
            // Exact type match is required, so subclasses never compare equal to this type.
            if( ( obj == null ) || ( this.GetType() != obj.GetType() ) ) return false;

            TrackAnalyticsResult r = (TrackAnalyticsResult) obj;
            // Both lists must match under AreItemsEqual for the results to be equal.
            return this.Blobs.AreItemsEqual( r.Blobs ) &&
                this.Events.AreItemsEqual( r.Events );
        }

        /// <summary>
        /// Возвращает HashCode для объекта
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode() {
            // The hash uses only the blob count. Equal results have equal blob lists, so they hash
            // alike, but mutating Blobs changes the hash.
            return this.Blobs.Count;
        }
    }
}
