using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Информация о состоянии камеры.
    /// </summary>
    [Serializable]
    public sealed class CameraStateInfo : NamedObject
    {
        #region ГЕТТЕРЫ И СЕТТЕРЫ

        /// <summary>
        /// Возвращает и задает полное имя группы, к которой принадлежит камера.
        /// </summary>
        public string FullGroupName
        {
            get { return _fullGroupName; }
            // Null becomes an empty string so Equals compares strings and never null.
            set { _fullGroupName = value ?? string.Empty; }
        }

        /// <summary>
        /// Возвращает и задает состояние камеры.
        /// </summary>
        public CameraStateType State { get; set; }

        #endregion

        #region КОНСТРУКТОРЫ

        /// <summary>
        /// Создает объект информации состояния камеры.
        /// </summary>
        public CameraStateInfo()
        {
        }

        /// <summary>
        /// Создает объект информации состояния камеры с указанными параметрами.
        /// Внимание: параметр не должен быть равен null.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// В качестве параметра был указан объект со значением равным null.
        /// </exception>
        private CameraStateInfo(CameraStateInfo cameraState)
            : base(cameraState)
        {
            // The base copy constructor runs first and receives the argument before this body
            // reads it.
            FullGroupName = cameraState.FullGroupName;
            State = cameraState.State;
        }

        #endregion

        #region CLONE

        /// <summary>
        /// Создает поверхностную копию объекта.
        /// </summary>
        /// <returns>
        /// Созданный объект.
        /// </returns>
        public override object Clone()
        {
            return new CameraStateInfo(this);
        }
        #endregion

        #region OBJECT

        /// <summary>
        /// Определяет, равно ли указанный объект текущему.
        /// </summary>
        /// <param name="obj">
        /// Объект, который следует проверить на равенство текущему объекту.
        /// </param>
        /// <returns>
        /// Значение true, если указанный объект равен текущему,
        /// в противном случае — false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;

            CameraStateInfo info = (CameraStateInfo)obj;

            // base.Equals decides the type check first, so the cast here relies on it.
            return FullGroupName == info.FullGroupName &&
                   State == info.State;
        }

        /// <summary>
        /// Возвращает хэш-код объекта.
        /// </summary>
        public override int GetHashCode()
        {
            // Hash uses ID only while Equals also compares group and state, so equal objects must
            // share an ID.
            return ID.GetHashCode();
        }

        #endregion

        #region ЗАКРЫТЫЕ ПОЛЯ

        private string _fullGroupName = string.Empty;

        #endregion
    }
}
