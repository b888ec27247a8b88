using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivolor.VMS
{
    /// <summary>
    /// Информация об общем состоянии камер.
    /// </summary>
    [Serializable]
    public sealed class CameraTotalStateInfo : ICloneable
    {
        #region ГЕТТЕРЫ И СЕТТЕРЫ

        /// <summary>
        /// Возвращает и задает список информаций о состояниях.
        /// </summary>
        public List<CameraStateInfo> CameraStates
        {
            get { return _cameraStates; }
            set { _cameraStates = value != null ? value : new List<CameraStateInfo>(); }
        }

        /// <summary>
        /// Возвращает общее количество камер.
        /// </summary>
        public int CameraCount
        {
            get { return _cameraStates.Count; }
        }

        /// <summary>
        /// Возвращает количество отключенных камер.
        /// </summary>
        public int DisabledCount
        {
            get { return GetCountWithState(CameraStateType.Disabled); }
        }

        /// <summary>
        /// Возвращает количество включенных камер.
        /// </summary>
        public int EnabledCount
        {
            // Enabled is derived rather than counted: every camera not in the Disabled state.
            get { return CameraCount - DisabledCount; }
        }

        /// <summary>
        /// Возвращает количество ошибочных камер.
        /// </summary>
        public int ErrorCount
        {
            get { return GetCountWithState(CameraStateType.Error); }
        }

        /// <summary>
        /// Возвращает количество не ошибочных камер.
        /// </summary>
        public int NoErrorCount
        {
            // Derived counts assume each state excludes the others; with 10 cameras, 2 disabled
            // and 3 in error, NoErrorCount is 10 − 2 − 3 = 5.
            get { return EnabledCount - ErrorCount; }
        }

        /// <summary>
        /// Возвращает количество камер с выключенной записью.
        /// </summary>
        public int RecordingIsOffCount
        {
            get { return GetCountWithState(CameraStateType.RecordingIsOff); }
        }

        /// <summary>
        /// Возвращает количество камер с включенной записью.
        /// </summary>
        public int RecordingIsOnCount
        {
            // Continuing the example, with 1 camera RecordingIsOff, RecordingIsOnCount is 5 − 1 =
            // 4.
            get { return NoErrorCount - RecordingIsOffCount; }
        }

        /// <summary>
        /// Возвращает количество записывающих камер.
        /// </summary>
        public int WritingCount
        {
            get { return GetCountWithState(CameraStateType.Writing); }
        }

        /// <summary>
        /// Возвращает количество не записывающих камер.
        /// </summary>
        public int NotWritingCount
        {
            get { return GetCountWithState(CameraStateType.NotWriting); }
        }

        /// <summary>
        /// Возвращает, является ли список информаций о состояниях пустым.
        /// </summary>
        public bool IsEmpty
        {
            get { return CameraStates.Count == 0; }
        }

        #endregion

        #region КОНСТРУКТОРЫ

        /// <summary>
        /// Создает объект информации состояние камер.
        /// </summary>
        public CameraTotalStateInfo()
        {
        }

        /// <summary>
        /// Создает экземпляр класса с заданными параметрами.
        /// Внимание: параметр не должен быть равен null.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// В качестве параметра был указан объект со значением равным null.
        /// </exception>
        private CameraTotalStateInfo(CameraTotalStateInfo stateInfo)
        {
            if (stateInfo == null)
                throw new ArgumentNullException();

            // Each state entry is cloned so the copy does not share entries with the source.
            CameraStates = stateInfo.CameraStates.CloneAllItems();
        }

        #endregion

        #region CLONE

        /// <summary>
        /// Создает копию объекта с копиями информаций о состояниях.
        /// </summary>
        /// <returns>
        /// Созданный объект.
        /// </returns>
        public object Clone()
        {
            return new CameraTotalStateInfo(this);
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
            if (this == obj)
                return true;

            if (obj == null || GetType() != obj.GetType())
                return false;

            CameraTotalStateInfo info = (CameraTotalStateInfo)obj;

            // Equality compares only counts, so two lists with different cameras but the same
            // state totals are equal.
            return CameraCount == info.CameraCount &&
                   EnabledCount == info.EnabledCount &&
                   RecordingIsOnCount == info.RecordingIsOnCount &&
                   WritingCount == info.WritingCount &&
                   ErrorCount == info.ErrorCount;
        }

        /// <summary>
        /// Возвращает хэш-код объекта.
        /// </summary>
        public override int GetHashCode()
        {
            // XOR of counts, matching Equals, which also compares only counts.
            return CameraCount ^ EnabledCount ^ RecordingIsOnCount ^ WritingCount ^ ErrorCount;
        }

        #endregion

        #region МЕТОДЫ

        /// <summary>
        /// Удаляет список информаций о состояниях камер.
        /// </summary>
        public void Clear()
        {
            CameraStates.Clear();
        }

        /// <summary>
        /// Возвращает строку, которая представляет текущий объект.
        /// </summary>
        public override string ToString()
        {
            return string.Format("total={0}, enabled={1}, recordIsOn={2}, writing={3}, errors={4}",
                CameraCount, EnabledCount, RecordingIsOnCount, WritingCount, ErrorCount);
        }

        private int GetCountWithState(CameraStateType stateType)
        {
            return _cameraStates.Count(ci => ci.State == stateType);
        }

        #endregion

        #region ЗАКРЫТЫЕ ПОЛЯ

        private List<CameraStateInfo> _cameraStates = new List<CameraStateInfo>();

        #endregion
    }
}
