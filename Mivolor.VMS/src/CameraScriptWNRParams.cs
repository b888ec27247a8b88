namespace Mivolor.VMS {
    using System;

    /// <summary>
    /// Параметры события для события возникающего на распознавании номеров машин
    /// </summary>
    [Serializable]
    public class CameraScriptWNRParams : CameraScriptParams {
        /// <summary>
        /// This has three states. Null means card membership is not checked; true or false means
        /// the plate must or must not be found among the owners.
        /// </summary>
        private bool? _isInCards;

        /// <summary>
        /// Открытый перечень параметров для дополнительной обработки данных
        /// </summary>
        public bool? IsInCards {
            get { return _isInCards; }
            set { _isInCards = value; }
        }

        /// <summary>
        /// Значение свойства <see cref="GroupsIDs"/>
        /// </summary>
        private System.Collections.Generic.List<System.Guid> _groupIds = new System.Collections.Generic.List<Guid>();

        /// <summary>
        /// Перечень групп разрешённых для срабатывания 
        /// </summary>
        public System.Collections.Generic.List<Guid> GroupsIDs {
            get { return _groupIds; }
            set {
                // GroupsIDs is never null. An empty list means any group passes in CheckEventInfo.
                _groupIds = ( value != null ) ? value : new System.Collections.Generic.List<Guid>();
            }
        }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public CameraScriptWNRParams() {
        }

        /// <summary>
        /// Конструктор копии
        /// </summary>
        /// <param name="parms">Образец для копирования</param>
        protected CameraScriptWNRParams( CameraScriptWNRParams parms ) {
            if( parms == null )
                throw new ArgumentNullException();

            this.IsInCards = parms.IsInCards;
            // The group ID list is copied, so the copy's groups can be edited on their own.
            this.GroupsIDs = parms.GroupsIDs.CreateItemsCopy();
        }

        /// <summary>
        /// True, если объекты эквиваленты
        /// </summary>
        /// <param name="obj">Сравниваемый объект</param>
        /// <returns>True, если объекты эквиваленты</returns>
        public override bool Equals( object obj ) {
            // The base comparison must succeed before the cast below.
            if( !base.Equals( obj ) ) return false;

            CameraScriptWNRParams p = (CameraScriptWNRParams) obj;
            return ( this.IsInCards == p.IsInCards )
                && ( this.GroupsIDs.AreItemsEqual( p.GroupsIDs ) );
        }

        /// <summary>
        /// Возвращает HashCode
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode() {
            // The hash is the same for every instance of this type, which is consistent with
            // Equals but places them all in one bucket.
            return this.GetType().GetHashCode();
        }

        /// <summary>
        /// Получения копии объекта
        /// </summary>
        /// <returns>Копия</returns>
        public override object Clone() {
            return new CameraScriptWNRParams( this );
        }

        /// <summary>
        /// Проверка на соответствие типа
        /// </summary>
        /// <param name="type">Тип события</param>
        /// <returns>True, если поддерживается</returns>
        public override bool IsTypeSupported( CameraEventType type ) {
            return TypeHasWNRParams( type );
        }

        /// <summary>
        /// True, если информация соотвествует параметрам события
        /// </summary>
        /// <param name="eventInfo">Проверяемая информация о событии</param>
        /// <param name="advancedData">Дополнительный набор данных, который может быть использован для дальнейших проверок</param>
        /// <returns>True, информация соответвует параметрам</returns>
        public override bool CheckEventInfo( CameraEventInfo eventInfo, System.Collections.Generic.List<object> advancedData ) {
            WNREventInfo lprEvent = eventInfo as WNREventInfo;
            bool ownerPasses = false;
            bool groupPasses = false;

            // When the event is not a WNREventInfo or advancedData is null, both flags stay false,
            // so the method returns false.
            if( ( lprEvent != null ) && ( advancedData != null ) ) {
                // The owner list is taken from the first advancedData entry whose exact type is
                // List<WNROwner>; an empty list is used if there is none. Plates are matched
                // ignoring case under the current culture. The check passes when the plate is
                // found and IsInCards is true, or when it is not found and IsInCards is false.
                if( !this.IsInCards.HasValue )
                    ownerPasses = true;
                else ownerPasses = (
                        ( advancedData.Find( d => d.GetType() == typeof( System.Collections.Generic.List<WNROwner> ) )
                        as System.Collections.Generic.List<WNROwner> ) ?? new System.Collections.Generic.List<WNROwner>()
                    ).Find( o => o.Plate.Equals( lprEvent.Plate, System.StringComparison.CurrentCultureIgnoreCase ) ) != null
                    == this.IsInCards;

                // An empty group filter accepts every event without looking up the owner.
                if( this.GroupsIDs.Count == 0 )
                    groupPasses = true;
                else {
                    WNROwner currentOwner = ( advancedData.Find( d => d.GetType() == typeof( System.Collections.Generic.List<WNROwner> ) )
                        as System.Collections.Generic.List<WNROwner> ?? new System.Collections.Generic.List<WNROwner>() )
                        .Find( o => o.Plate.Equals( lprEvent.Plate, System.StringComparison.CurrentCultureIgnoreCase ) );

                    // Otherwise the owner must exist and hold at least one listed group ID. Find
                    // returns Guid.Empty when nothing matches, so a listed group ID equal to
                    // Guid.Empty could never count as a match.
                    groupPasses = currentOwner != null && currentOwner.GroupIDs.Find( id => this.GroupsIDs.Contains( id ) ) != Guid.Empty;
                }
            }
            // Both conditions are required: owner membership and group membership.
            return ownerPasses && groupPasses;
        }

        /// <summary>
        /// True, если для типа событий можно устанавливать параметры LPR
        /// </summary>
        /// <param name="type">Тип события</param>
        /// <returns>True, если для указанного типа можно устанавливать параметры LPR</returns>
        public static bool TypeHasWNRParams( CameraEventType type ) {
            // Only WNR events accept these parameters.
            return type == CameraEventType.WNR;
        }

        /// <summary>
        /// Метод десериализации объекта
        /// </summary>
        /// <param name="context">Контекст сериализации</param>
        /// <remarks>
        /// Для обратной совместимости
        /// </remarks>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized( System.Runtime.Serialization.StreamingContext context ) {
            // Data saved before GroupsIDs existed leaves the field null, because field
            // initializers do not run on deserialization.
            if ( _groupIds == null ) _groupIds = new System.Collections.Generic.List<Guid>();
        }
    }
}
