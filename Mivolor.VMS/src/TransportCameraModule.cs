using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Класс, содержащий параметры модуля, вычисляющего номера автомобилей для видео с камеры. 
    /// </summary>
    [Serializable]
    public class TransportCameraModule : CameraModule
    {
        #region Constants

        /// <summary>
        /// This fixed identifier is what ID returns for every instance, so all
        /// TransportCameraModule objects share one ID and one hash.
        /// </summary>
        public static readonly Guid ModuleID = new Guid("{465EE3C3-64BA-4336-9ED3-6A4EB7724119}");

        /// <summary>
        /// Минимальная поддерживаемая версия.
        /// </summary>
        public static readonly Version MinimumVersion = new Version(2, 0, 6, 95);

        /// <summary>
        /// Наименование модуля.
        /// </summary>
        public static string ModuleName
        {
            get
            {
                return Properties.Resources.TransportCameraModule_ModuleName;
            }
        }

        #endregion
        
        /// <summary>
        /// Идентификатор модуля.
        /// </summary>
        public override Guid ID
        {
            get
            {
                return ModuleID;
            }
        }
        
        /// <summary>
        /// Вычисляется ли модулем серверная аналитика на сервере.
        /// </summary>
        public override bool IsServerAnalytics
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Признак индексируемости событий модуля.
        /// </summary>
        public override bool IsIndexable
        {
            get
            {
                return true;
            }
        }

        #region Ctors

        /// <summary>
        /// Конструктор.
        /// </summary>
        public TransportCameraModule()
        {
        }

        /// <summary>
        /// Конструктор копирования.
        /// </summary>
        /// <param name="config">Параметры, из которых необходимо скопировать значения.</param>
        public TransportCameraModule(TransportCameraModule config)
            : base(config)
        {
        }

        #endregion

        #region Overrides

        public override object Clone()
        {
            return new TransportCameraModule(this);
        }

        public override bool Equals(object obj)
        {
            var moduleObj = obj as TransportCameraModule;

            // The as-cast makes Equals return false for null or for an unrelated type before the
            // base comparison runs. A subclass instance still passes this check.
            return (moduleObj != null && base.Equals(moduleObj));
        }

        public override int GetHashCode()
        {
            // ID is the same constant for every instance, so all modules of this type hash alike;
            // this stays consistent with Equals.
            return ID.GetHashCode();
        }

        public override CameraEventType? GetEventType()
        {
            // Events from this module are reported as Transport.
            return CameraEventType.Transport;
        }

        public override string GetModuleName()
        {
            return TransportCameraModule.ModuleName;
        }

        #endregion
    }
}
