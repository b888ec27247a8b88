/*
 * Describes a script action that sets a camera IO port to a fixed level, on the current camera by
 * default or on the cameras in CameraIds. CurrentCameraOnly is a stored flag, separate from
 * whether the list is empty. The port setter keeps the value at 1 or more. Prepare has no text to
 * substitute into and returns a plain clone.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptSetIOCameraPortAction : CameraScriptAction
    {
        private List<Guid> _cameraIds = new List<Guid>();
        private Int32 _port = 1;

        // ==============================================================================================================================================
        // IMPLEMENTATION
        // ==============================================================================================================================================

        // CameraIds --------------------
        public List<Guid> CameraIds
        {
            get
            {
                return _cameraIds;
            }
            set
            {
                // Null becomes a new empty list; the target choice comes from CurrentCameraOnly,
                // not from the list's emptiness.
                _cameraIds = value??new List<Guid>();
            }
        }

        // CurrentCameraOnly --------------------
        public Boolean CurrentCameraOnly { get; set; }

        // Type --------------------
        public override CameraScriptActionType Type { get { return CameraScriptActionType.SetIOCameraPort; } }


        // Port --------------------
        public Int32 Port
        {
            get
            {
                return (_port);
            }
            set
            {
                // Values below 1, such as 0, are raised to 1; there is no upper limit.
                _port = value < 1 ? 1 : value;
            }
        }

        // Value --------------------
        public Boolean Value { get; set; }


        public CameraScriptSetIOCameraPortAction()
            : base()
        {
            // Only the public constructor sets this; the copy constructor takes the source's value
            // instead.
            CurrentCameraOnly = true;
        }


        protected CameraScriptSetIOCameraPortAction(CameraScriptSetIOCameraPortAction action)
            : base(action)
        {
            // The list goes through CreateItemsCopy instead of being assigned by reference from
            // the source action.
            CameraIds = action.CameraIds.CreateItemsCopy();
            CurrentCameraOnly = action.CurrentCameraOnly;            
            Port = action.Port;
            Value = action.Value;
        }


        public override object Clone()
        {
            return new CameraScriptSetIOCameraPortAction(this);
        }


        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return (false);
            CameraScriptSetIOCameraPortAction action = (CameraScriptSetIOCameraPortAction)obj;
            // Reached only after base.Equals returns true; both the list and the flag take part in
            // the comparison.
            return CameraIds.AreItemsEqual(action.CameraIds) && CurrentCameraOnly == action.CurrentCameraOnly && Port == action.Port && Value == action.Value;
        }


        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
        {
            // No setting holds script variables, so preparation is a plain clone.
            return ((CameraScriptSetIOCameraPortAction)Clone());
        }


        public override String GetUserParamsDescription()
        {
            // For example Port 2 with Value true gives "2 -> 1", and with false gives "2 -> 0".
            return (String.Format("{0} -> {1}", Port, Value ? "1" : "0"));
        }
    }
}
