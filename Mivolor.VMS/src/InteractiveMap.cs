namespace Mivolor.VMS {
    using System;

    /// <summary>
    /// Интерактивная карта
    /// </summary>
    [Serializable]
    public class InteractiveMap : GroupedObject {
        /// <summary>
        /// Версия конструктора карты
        /// </summary>
        public static readonly Version MinimumVersion = new Version( 1, 9, 0, 161 );

        /// <summary>
        /// Перечень добавленных объектов
        /// </summary>
        /// <remarks>
        /// Свойство не может быть null
        /// </remarks>
        public System.Collections.Generic.List<InteractiveMapItem> Items {
            // Setter callers may rely on this list never being null: a null assignment is replaced
            // by a new empty list.
            get { return _items; }
            set { _items = ( value != null )
                ? value
                : new System.Collections.Generic.List<InteractiveMapItem>(); }
        }

        /// <summary>
        /// Версия для поддержки обратной совместимости
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// Значение свойства <see cref="Items"/>
        /// </summary>
        private System.Collections.Generic.List<InteractiveMapItem> _items = new System.Collections.Generic.List<InteractiveMapItem>() ;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public InteractiveMap() {}
        /// <summary>
        /// Конструктор копии
        /// </summary>
        /// <param name="map">Объект</param>
        public InteractiveMap( InteractiveMap map ) : base( map ) {
            this.Version = map.Version;
            // The items are cloned one by one, so editing the copy's items leaves the source map
            // untouched. The result is cast back with "as", so a different list type from
            // CloneAllItems would end up as an empty list through the setter.
            this.Items = map.Items.CloneAllItems() as System.Collections.Generic.List<InteractiveMapItem>;
        }

        /// <summary>
        /// True, если объекты эквиваленты
        /// </summary>
        /// <param name="obj">Сравниваемый объект</param>
        /// <returns>True, если объекты эквиваленты</returns>
        public override bool Equals( object obj ) {
            // The base comparison has to pass first; the cast below depends on it having rejected
            // any object that cannot be treated as an InteractiveMap.
            if ( !base.Equals( obj ) ) return false;
            InteractiveMap m = (InteractiveMap) obj;
            // Equality covers the version number and the item lists, compared with AreItemsEqual,
            // on top of whatever the base compares.
            return this.Version == m.Version &&
                this.Items.AreItemsEqual( m.Items );
        }

        /// <summary>
        /// Возвращает HashCode
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode() => this.ID.GetHashCode();

        /// <summary>
        /// Получения копии объекта
        /// </summary>
        /// <returns>Копия</returns>
        public override object Clone() => new InteractiveMap( this );
    }
}
