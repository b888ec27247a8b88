using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Абстрактный класс, описывающий дополнительную информацию камерного события
    /// определенного <see cref="CameraEventType"/> и от определенного детектора.
    /// Следует создавать новый класс как наследник <see cref="CameraEventInfo"/>
    /// для каждого нового типа событий камеры.
    /// </summary>
    [Serializable]
    public abstract class CameraEventInfo : ICloneable
    {
        /// <summary>
        /// Создает копию данного объекта.
        /// </summary>
        public abstract object Clone();

        /// <summary>
        /// Возвращает строку описания события, которая отображается лаконично, например, в плитке пользователя.
        /// </summary>
        public abstract string GetShortUserDescription();

        /// <summary>
        /// Возвращает строку описания события, которая отображается развернуто, например, во всплывающих подсказках.
        /// </summary>
        public abstract string GetLongUserDescription();

        /// <summary>
        /// Возвращает строку описания события, которая используется при экспорте событий в CSV формат.
        /// </summary>
        public abstract string GetCsvDescription();


        public CameraEventInfo()
        {
        }

        /// <summary>
        /// The base class holds no state; this only rejects null before a subclass copies its
        /// fields.
        /// </summary>
        public CameraEventInfo(CameraEventInfo info)
        {
            if (info == null)
                throw new ArgumentNullException();
        }
    }
}
