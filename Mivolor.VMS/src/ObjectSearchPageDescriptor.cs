using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Дескриптор страницы объектов.
    /// </summary>
    [Serializable]
    public class ObjectSearchPageDescriptor
        : ICloneable
    {
        #region ГЕТТЕРЫ И СЕТТЕРЫ

        /// <summary>
        /// Возвращает и задает время объекта.
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Возвращает и задает ID камеры объекта.
        /// </summary>
        public Guid CameraID { get; set; }

        /// <summary>
        /// Возвращает и задает индекс, определяющий смещение результирующей выборки объектов.
        /// </summary>
        public int RectStartIndex { get; set; }

        #endregion

        #region КОНСТРУКТОРЫ

        /// <summary>
        /// Создает дескриптор страницы объектов.
        /// </summary>
        public ObjectSearchPageDescriptor()
        {
        }

        /// <summary>
        /// Создает объект с заданными значениями свойств.
        /// Указанный объект не должен быть равен null.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Объект, указанный в качестве параметра <i>pageDescriptor</i> равен null.
        /// </exception>
        protected ObjectSearchPageDescriptor(ObjectSearchPageDescriptor pageDescriptor)
        {
            // All three fields are read from the source, so null is rejected before copying.
            if (pageDescriptor == null)
                throw new ArgumentNullException();

            Time = pageDescriptor.Time;
            CameraID = pageDescriptor.CameraID;
            // RectStartIndex is carried over so a cloned descriptor continues paging from the same
            // offset.
            RectStartIndex = pageDescriptor.RectStartIndex;
        }

        #endregion

        #region ICloneable

        /// <summary>
        /// Создает поверхностную копию объекта.
        /// </summary>
        /// <returns>
        /// Созданный объект.
        /// </returns>
        public object Clone()
        {
            return new ObjectSearchPageDescriptor(this);
        }

        #endregion
    }
}
