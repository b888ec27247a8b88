#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace Mivolor.VMS
{
	// Класс с действием сценария, делающего отсылку уведомления
	[Serializable]
	public class CameraScriptNotificationAction : CameraScriptAction
	{
        #region Public Properties

        // Тип действия
        public override CameraScriptActionType Type { get { return CameraScriptActionType.Notification; } }

		// Список идентификаторов камер, для которых отсылается уведомление
		public List<Guid> CameraIds
		{
			get { return _cameraIds; }
			// Null becomes an empty list, so CameraIds is never null.
			set { _cameraIds = value ?? new List<Guid>(); }
		}

	    // Параметр, указывающий, какие камеры учитывать
	    public bool CurrentCameraOnly { get; set; }
        #endregion

        #region Private Fields

        private List<Guid> _cameraIds = new List<Guid>();

        #endregion
        #region construction

        // Конструктор
        public CameraScriptNotificationAction() { CurrentCameraOnly = true; }

		// Конструктор копирования
		protected CameraScriptNotificationAction(CameraScriptNotificationAction action)
			: base(action)
		{
			// The copy gets its own list, so changes to one action's ids do not affect the other.
			CameraIds = action.CameraIds.CreateItemsCopy();
		    CurrentCameraOnly = action.CurrentCameraOnly;
		}

		#endregion

		#region ICloneable Members

        // Клонирование объекта
		public override object Clone()
		{
			return new CameraScriptNotificationAction(this);
		}
		#endregion

		#region object

		// Проверка объектов на равенство
		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;
			// The cast relies on base.Equals having rejected objects of other types.
			CameraScriptNotificationAction other = (CameraScriptNotificationAction)obj;
			return CameraIds.AreItemsEqual(other.CameraIds) && CurrentCameraOnly == other.CurrentCameraOnly;
		}

		// Получение хэш-кода
		public override int GetHashCode()
		{
			// The hash comes from the base only, so it stays consistent with Equals, which also
			// compares ids and the flag.
			return base.GetHashCode();
		}
	    #endregion

        #region CameraScriptAction members

        // Метод, реализующий выполнение действия в сценариях
        public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
        {
            // Variables are not used; each run gets a fresh copy of the action.
            return (CameraScriptNotificationAction)Clone();
        }

        // Получение пользовательского описания параметров действия
        public override string GetUserParamsDescription()
        {
            return string.Empty;
        }
        #endregion
    }
}
