/*
 * Two script actions for recording. One starts recording on a list of cameras, or on the current
 * camera only, for a set length; the other stops it with the same camera selection. Both keep the
 * camera list non-null and copy it through their copy constructors for Clone. Both ignore script
 * variables in Prepare and extend the base Equals with their own fields. Only the start action has
 * a user description, which shows its length in the largest whole unit.
 */
using System;
using System.Collections.Generic;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    /// <summary>
    ///Действие при сработке графа, отсылает запрос на начало записи
    /// </summary>
    [Serializable]
    public class CameraScriptStartRecordAction : CameraScriptAction
    {
        #region CameraScriptAction

        public override CameraScriptActionType Type
        {
            get { return CameraScriptActionType.StartRecord; }
        }

        #endregion

        #region Properties

        public List<Guid> CameraIds
        {
            get { return _cameraIds; }
            // Null becomes an empty list, so CameraIds is never null.
            set { _cameraIds = value ?? new List<Guid>(); }
        }
        public bool CurrentCameraOnly { get; set; }
        public int LengthInSec { get; set; }

        #endregion

        #region Fields

        private List<Guid> _cameraIds = new List<Guid>();

        #endregion

        #region Constructor

        public CameraScriptStartRecordAction()
        {
            CurrentCameraOnly = true;
            // New start actions record the current camera for 10 seconds by default.
            LengthInSec = 10;
        }

        protected CameraScriptStartRecordAction(CameraScriptStartRecordAction action)
            : base(action)
        {
            CameraIds = action.CameraIds.CreateItemsCopy();
            CurrentCameraOnly = action.CurrentCameraOnly;
            LengthInSec = action.LengthInSec;
        }

        #endregion

        #region CameraScriptBaseAction

        public override object Clone()
        {
            return new CameraScriptStartRecordAction(this);
        }
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;
            CameraScriptStartRecordAction action = (CameraScriptStartRecordAction)obj;
            return
                CameraIds.AreItemsEqual(action.CameraIds) &&
                CurrentCameraOnly == action.CurrentCameraOnly &&
                LengthInSec == action.LengthInSec;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
        {
            return (CameraScriptStartRecordAction)Clone();
        }
        public override string GetUserParamsDescription()
        {
            // Picks the largest unit that divides the length exactly, using float division and a
            // zero-remainder test. 7200 gives 2 hours. 90 gives 1.5 minutes, which is not whole,
            // so it shows 90 seconds. 120 shows 2 minutes.
            float seconds = LengthInSec;
            float minutes = seconds / 60;
            float hours = minutes / 60;
            // The > 0 tests send zero and negative lengths to the seconds branch, so 0 shows 0
            // seconds rather than 0 hours.
            if (hours > 0 && hours % 1 == 0)
                return hours.ToString("f0") + " " + Resources.Abberviation_Hour;
            if (minutes > 0 && minutes % 1 == 0)
                return minutes.ToString("f0") + " " + Resources.Abberviation_Minute;

            return LengthInSec + " " + Resources.Abberviation_Second;
        }

        #endregion
    }

    /// <summary>
    ///Действие при сработке графа, отсылает запрос на конец записи
    /// </summary>
    [Serializable]
    public class CameraScriptStopRecordAction : CameraScriptAction
    {
        #region CameraScriptAction

        public override CameraScriptActionType Type
        {
            get { return CameraScriptActionType.StopRecord; }
        }

        #endregion

        #region Properties

        public List<Guid> CameraIds
        {
            get { return _cameraIds; }
            set { _cameraIds = value ?? new List<Guid>(); }
        }
        public bool CurrentCameraOnly { get; set; }

        #endregion

        #region Fields

        private List<Guid> _cameraIds = new List<Guid>();

        #endregion

        #region Constructor

        public CameraScriptStopRecordAction()
        {
            // Stop actions also default to the current camera only; they carry no length.
            CurrentCameraOnly = true;
        }

        protected CameraScriptStopRecordAction(CameraScriptStopRecordAction action)
            : base(action)
        {
            CameraIds = action.CameraIds.CreateItemsCopy();
            CurrentCameraOnly = action.CurrentCameraOnly;
        }

        #endregion

        #region CameraScriptBaseAction

        public override object Clone()
        {
            return new CameraScriptStopRecordAction(this);
        }
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;
            CameraScriptStopRecordAction action = (CameraScriptStopRecordAction)obj;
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
            // No field here depends on script variables, so preparing just returns a copy.
            return (CameraScriptStopRecordAction)Clone();
        }
        public override string GetUserParamsDescription()
        {
            return string.Empty;
        }

        #endregion
    }
}
