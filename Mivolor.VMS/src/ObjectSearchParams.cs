using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
    /// <summary>
    /// Параметры поиска объектов.
    /// </summary>
    [Serializable]
    public class ObjectSearchParams
    {
        #region ГЕТТЕРЫ И СЕТТЕРЫ

        /// <summary>
        /// Возвращает и задает список ID камер, по которым ведется поиск.
        /// </summary>
        public List<Guid> CameraIDs
        {
            // An empty list means no camera filter, so the setter turns null into an empty list
            // rather than storing null; AllCameras relies on this.
            get { return _cameraIds; }
            // Assigning null therefore widens the search to all cameras instead of failing.
            set { _cameraIds = value != null ? value : new List<Guid>(); }
        }

        /// <summary>
        /// Возвращает и задает список ID серверов, по которым ведется поиск.
        /// </summary>
        public List<Guid> HostIDs
        {
            get { return _hostIds; }
            // Same rule as CameraIDs: null becomes an empty list, which AllHosts reads as every
            // server.
            set { _hostIds = value != null ? value : new List<Guid>(); }
        }

        /// <summary>
        /// Возвращает и задает список типов событий, по которым ведется поиск.
        /// </summary>
        public List<CameraEventType> EventTypes
        {
            get { return _eventTypes; }
            // Null becomes an empty list, which AllEvents reads as every event type.
            set { _eventTypes = value != null ? value : new List<CameraEventType>(); }
        }

        /// <summary>
        /// Возвращает и задает время "от".
        /// </summary>
        public DateTime TimeFrom { get; set; }

        /// <summary>
        /// Возвращает и задает время "до".
        /// </summary>
        public DateTime TimeTo { get; set; }

        /// <summary>
        /// Возвращает и задает максимальное кол-во объектов, отбираемых в результат.
        /// </summary>
        public int SearchCount { get; set; }

        /// <summary>
        /// Возвращает и задает область поиска объектов.
        /// Используются только для записей с аналитикой в области видимости.
        /// </summary>
        public Rectangle SearchRect { get; set; }

        /// <summary>
        /// Возвращает и задает минимальный размер объекта.
        /// Используются только для записей с аналитикой в области видимости.
        /// </summary>
        public Size MinObjectSize { get; set; }

        /// <summary>
        /// Возвращает и задает максимальный размер объекта.
        /// Используются только для записей с аналитикой в области видимости.
        /// </summary>
        public Size MaxObjectSize { get; set; }

        /// <summary>
        /// Возвращает и задает хэши изображений объектов, которые следует исключить из поиска.
        /// Используются только для записей с аналитикой в области видимости.
        /// </summary>
        public ulong[] ImageHashes
        {
            get { return _imageHashes; }
            // Null becomes an empty array, so readers can enumerate the exclusion list without a
            // null check.
            set { _imageHashes = value != null ? value : new ulong[0]; }
        }
 
        /// <summary>
        /// Возвращает и задает дескриптор страницы.
        /// Если указанный дескриптор не равен null, то результат будет продолжением предыдущей выборки.
        /// Используются только для записей с аналитикой в области видимости.
        /// </summary>
        public ObjectSearchPageDescriptor PageDescriptor { get; set; }

        /// <summary>
        /// Возвращает и задает, следует ли пропускать в результирующей выборке дубликаты объектов.
        /// Используются только для записей с аналитикой в области видимости.
        /// </summary>
        public bool SkipDuplicates { get; set; }

        #endregion

        /// <summary>
        /// Возвращает, используются ли все камеры.
        /// </summary>
        public bool AllCameras
        {
            // Zero entries means no restriction on cameras, not an empty result.
            get { return CameraIDs.Count == 0; }
        }

        /// <summary>
        /// Возвращает, используются ли все сервера.
        /// </summary>
        public bool AllHosts
        {
            get { return HostIDs.Count == 0; }
        }

        /// <summary>
        /// Возвращает, используются ли все события.
        /// </summary>
        public bool AllEvents
        {
            get { return EventTypes.Count == 0; }
        }

        #region СТАТИЧЕСКИЕ МЕТОДЫ - ВОЗВРАЩАЮТ ЗНАЧЕНИЯ ПО УМОЛЧАНИЮ

        /// <summary>
        /// Возвращает область поиска по умолчанию.
        /// </summary>
        public static Rectangle GetDefaultSearchRect()
        {
            // The default rectangle is 100 by 100 from the origin, matching the default maximum
            // object size of 100 by 100.
            return new Rectangle(0, 0, 100, 100);
        }

        /// <summary>
        /// Возвращает минимальный размер объекта по умолчанию.
        /// </summary>
        public static Size GetDefaultMinObjectSize()
        {
            // A zero minimum size lets objects of any size pass the lower bound.
            return new Size(0, 0);
        }

        /// <summary>
        /// Возвращает максимальный размер объекта по умолчанию.
        /// </summary>
        public static Size GetDefaultMaxObjectSize()
        {
            return new Size(100, 100);
        }

        #endregion

        #region КОНСТРУКТОРЫ

        /// <summary>
        /// Создает объект параметров поиска объектов.
        /// </summary>
        public ObjectSearchParams()
        {
        }

        /// <summary>
        /// Создает объект параметров поиска объектов с заданными значениями свойств.
        /// Указанный объект не должен быть равен null.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Объект, указанный в качестве параметра <i>searchParams</i> равен null.
        /// </exception>
        protected ObjectSearchParams(ObjectSearchParams searchParams)
        {
            // The copy reads every list of the source, so a null source is rejected before any
            // field is touched.
            if (searchParams == null)
                throw new ArgumentNullException();

            SearchCount = searchParams.SearchCount;
            // The ID lists are rebuilt so that adding to the copy does not change the source's
            // filters.
            CameraIDs = searchParams.CameraIDs.CreateItemsCopy();
            HostIDs = searchParams.HostIDs.CreateItemsCopy();
            EventTypes = searchParams.EventTypes.CreateItemsCopy();
            TimeFrom = searchParams.TimeFrom;
            TimeTo = searchParams.TimeTo;
            SearchRect = searchParams.SearchRect;
            MinObjectSize = searchParams.MinObjectSize;
            MaxObjectSize = searchParams.MaxObjectSize;
            // The hash array and page descriptor are assigned by reference, so source and copy
            // share them.
            ImageHashes = searchParams.ImageHashes;
            PageDescriptor = searchParams.PageDescriptor;
            SkipDuplicates = searchParams.SkipDuplicates;
        }

        #endregion

        #region МЕТОДЫ - ДЕСЕРИАЛИЗАЦИЯ

        /// <summary>
        /// Обрабаботчик события окончания десериализации экземпляра класса.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)           
        {
            // Serialized data without a host list leaves the field null; this restores the empty
            // list so HostIDs.Count and AllHosts do not throw.
            if (_hostIds == null)
                _hostIds = new List<Guid>();
        }

        #endregion

        #region CLONE

        /// <summary>
        /// Создает поверхностную копию объекта.
        /// </summary>
        /// <returns>
        /// Созданный объект.
        /// </returns>
        public virtual object Clone()
        {
            // Virtual so that subclasses can return their own type through their own copy
            // constructor.
            return new ObjectSearchParams(this);
        }

        #endregion

        #region ЗАКРЫТЫЕ ПОЛЯ

        private List<Guid> _cameraIds = new List<Guid>();
        private List<Guid> _hostIds = new List<Guid>();
        private List<CameraEventType> _eventTypes = new List<CameraEventType>();
        private ulong[] _imageHashes = new ulong[0];

        #endregion
    }
}
