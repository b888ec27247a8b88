/*
 * Describes a script action that sends an impulse on a camera IO port: the port leaves its resting
 * level for a duration and then returns. The target is either the current camera, the default, or
 * the cameras in CameraIds, and the flag for this is stored separately from the list. Setters keep
 * the port at 1 or more and pass the duration through LimitToRange(0, 10000). Prepare has no text
 * to substitute into and returns a plain clone.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptSendIOCameraImpulseAction : CameraScriptAction
    {
        private List<Guid> _cameraIds = new List<Guid>();
        private Int32 _port = 1;
        private Int32 _duration = 100;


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
                // Null becomes a new empty list; here an empty list does not by itself mean the
                // current camera, as CurrentCameraOnly decides that.
                _cameraIds = value??new List<Guid>();
            }
        }

        // CurrentCameraOnly --------------------
        public Boolean CurrentCameraOnly { get; set; }

        // Type --------------------
        public override CameraScriptActionType Type { get { return CameraScriptActionType.SendIOCameraImpulse; } }


        // Port --------------------
        public Int32 Port
        {
            get
            {
                return(_port);
            }
            set
            {
                // Values below 1 are raised to 1; there is no upper limit.
                _port = value < 1 ? 1 : value;
            }
        }        

        // IsInverse --------------------
        public Boolean IsInverse { get; set; }
      
        // Duration --------------------
        public Int32 DurationMs
        {
            get
            {
                return(_duration);
            }
            set
            {
                // The field default of 100 is assigned directly; values assigned later are passed
                // through LimitToRange(0, 10000).
                _duration = value.LimitToRange(0, 10000);
            }
        }


        public CameraScriptSendIOCameraImpulseAction()
            : base()
        {
            // Only the public constructor sets this; the copy constructor takes the source's value
            // instead.
            CurrentCameraOnly = true;
        }


        protected CameraScriptSendIOCameraImpulseAction(CameraScriptSendIOCameraImpulseAction action)
            : base(action)
        {
            // The list goes through CreateItemsCopy instead of being assigned by reference from
            // the source action.
            CameraIds = action.CameraIds.CreateItemsCopy();
            CurrentCameraOnly = action.CurrentCameraOnly;            
            Port = action.Port;
            IsInverse = action.IsInverse;
            DurationMs = action.DurationMs;
        }


        public override object Clone()
        {
            return new CameraScriptSendIOCameraImpulseAction(this);
        }


        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return (false);
            CameraScriptSendIOCameraImpulseAction action = (CameraScriptSendIOCameraImpulseAction)obj;
            // Reached only after base.Equals returns true; both the list and the flag take part,
            // so equal lists with different flags are not equal.
            return CameraIds.AreItemsEqual(action.CameraIds) && CurrentCameraOnly == action.CurrentCameraOnly && Port == action.Port && IsInverse == action.IsInverse && DurationMs == action.DurationMs;
        }


        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
        {
            // No setting holds script variables, so preparation is a plain clone.
            return ((CameraScriptSendIOCameraImpulseAction)Clone());
        }


        public override String GetUserParamsDescription()
        {
            // Shows the level sequence of the pulse: for example Port 2 gives "2: 0->1->0", and
            // with IsInverse "2: 1->0->1"; the duration is not shown.
            return (String.Format("{0}: {1}->{2}->{3}", Port, IsInverse ? "1" : "0", IsInverse ? "0" : "1", IsInverse ? "1" : "0"));
        }
    }
}
