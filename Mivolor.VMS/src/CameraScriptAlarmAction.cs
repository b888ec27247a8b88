/*
 * Describes the alarm action a camera script runs when it fires: a list of target camera ids plus
 * a flag for limiting the alarm to the current camera. The copy constructor backs Clone. Prepare
 * returns a plain clone because no field here takes script variables. Equals adds the list and the
 * flag to the base comparison.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    /// <summary>
    ///Действие при сработке графа, отсылает тревогу
    /// </summary>
    [Serializable]
    public class CameraScriptAlarmAction : CameraScriptAction
    {
        #region CameraScriptAction

        public override CameraScriptActionType Type
        {
            get { return CameraScriptActionType.Alarm; }
        }

        #endregion

        #region Properties

        public List<Guid> CameraIds
        {
            get { return _cameraIds; }
            // A null assignment is replaced with an empty list, so CameraIds is never null and
            // Equals and the copy constructor can call list helpers on it without checks.
            set { _cameraIds = value ?? new List<Guid>(); }
        }
        public bool CurrentCameraOnly { get; set; }

        #endregion

        #region Fields

        private List<Guid> _cameraIds = new List<Guid>();

        #endregion

        #region Constructor

        public CameraScriptAlarmAction()
        {
            // New alarm actions default to the current camera only.
            CurrentCameraOnly = true;
        }

        protected CameraScriptAlarmAction(CameraScriptAlarmAction action)
            : base(action)
        {
            CameraIds = action.CameraIds.CreateItemsCopy();
            CurrentCameraOnly = action.CurrentCameraOnly;
        }

        #endregion

        #region CameraScriptBaseAction

        public override object Clone()
        {
            return new CameraScriptAlarmAction(this);
        }
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;
            CameraScriptAlarmAction action = (CameraScriptAlarmAction)obj;
            return
                CameraIds.AreItemsEqual(action.CameraIds) &&
                CurrentCameraOnly == action.CurrentCameraOnly;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
        {
            return (CameraScriptAlarmAction)Clone();
        }
        public override string GetUserParamsDescription()
        {
            return string.Empty;
        }

        #endregion
    }
}
