using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    /// <summary>
    /// Дескриптор принудительной записи.
    /// </summary>
    [Serializable]
    public sealed class ForcedRecordDescriptor : ICloneable
    {
        #region ГЕТТЕРЫ И СЕТТЕРЫ

        /// <summary>
        /// Возвращает и задает ID камеры.
        /// </summary>
        public Guid CameraID { get; set; }

        /// <summary>
        /// Возвращает и задает время.
        /// </summary>
        public DateTime EndTime { get; set; }

        #endregion

        #region КОНСТРУКТОРЫ

        /// <summary>
        /// Создает дескриптор принудительной записи.
        /// </summary>
        public ForcedRecordDescriptor()
        {
        }

        /// <summary>
        /// Создает дескриптор принудительной записи с заданными параметрами.
        /// Входной дескриптор не должен быть равен null.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// В качестве аргумента был указан объект со значением, равным null.
        /// </exception>
        public ForcedRecordDescriptor(ForcedRecordDescriptor desc)
        {
            // Both fields are read from the source, so null is rejected first.
            if (desc == null)
                throw new ArgumentNullException();

            CameraID = desc.CameraID;
            EndTime = desc.EndTime;
        }

        #endregion

        #region МЕТОДЫ

        /// <summary>
        /// Возвращает дескриптор принудительной записи камеры с заданным идентификатором.
        /// Входной список дескрипторов не должен быть равен null.
        /// </summary>
        /// <returns>
        /// Найденный объект.
        /// Null, если объект не найден.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Входной список дескрипторов равен null.
        /// </exception>
        public static ForcedRecordDescriptor Search(IEnumerable<ForcedRecordDescriptor> descs, Guid cameraId)
        {
            if (descs == null)
                throw new ArgumentNullException();

            // Returns the first match; if several entries share a camera ID the later ones are
            // never found.
            foreach (ForcedRecordDescriptor desc in descs)
            {
                if (desc.CameraID == cameraId)
                    return desc;
            }
            return null;
        }

        /// <summary>
        /// Возвращает индекс дескриптора принудительной записи камеры с заданным идентификатором.
        /// Входной массив дескрипторов не должны быть равны null.
        /// </summary>
        /// <returns>
        /// Индекс найденного объекта.
        /// -1, если объект не найден.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Входной список дескрипторов равен null.
        /// </exception>
        public static int SearchIndex(ForcedRecordDescriptor[] descs, Guid cameraId)
        {
            if (descs == null)
                throw new ArgumentNullException();

            for (int i = 0; i < descs.Length; i++)
            {
                // Each element is dereferenced, so the array must not contain null entries.
                if (descs[i].CameraID == cameraId)
                    return i;
            }
            // -1 means no descriptor for this camera.
            return -1;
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
            return new ForcedRecordDescriptor(this);
        }

        #endregion
    }
}
