/*
 * Describes a script action that sends a message to the user given by UserID, optionally with an
 * attached frame and a drawn zone and blob. CameraIds lists the cameras involved, and an empty
 * list means the current camera only. Prepare substitutes script variables into the message of a
 * clone. An OnDeserialized hook puts back an empty camera list when deserialization leaves the
 * field null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptMessengerAction : CameraScriptAction
    {
        private List<Guid> _cameraIds = new List<Guid>();
        private String _message = String.Empty;


        // ==============================================================================================================================================
        // IMPLEMENTATION
        // ==============================================================================================================================================

        // Type --------------------
        public override CameraScriptActionType Type { get { return CameraScriptActionType.SendToMessenger; } }
        
        // Receiver user ID --------------------
        public Guid UserID { get; set; }

        // Message --------------------
        public string Message
        { 
            get
            {
                return _message;
            }
            set
            {
                // Null is stored as empty, so Message is never null when variables are
                // substituted.
                _message = value??String.Empty;
            }
        }

        // Attach frame --------------------
        public Boolean AttachFrame { get; set; }

        public Boolean DrawZoneAndBlob { get; set; }

        public List<Guid> CameraIds
        {
            get
            {
                return _cameraIds;
            }
            set
            {
                // Null becomes a new empty list, which then reads as current camera only.
                _cameraIds = value??new List<Guid>();
            }
        }

        /// <summary>
        /// Computed from the list rather than stored, so adding any camera ID turns it false.
        /// </summary>
        public Boolean CurrentCameraOnly
        {
            get
            {
                return _cameraIds.Count == 0;
            }
        }


        public CameraScriptMessengerAction()
            : base()
        {
        }


        protected CameraScriptMessengerAction(CameraScriptMessengerAction action)
            : base(action)
        {
            UserID = action.UserID;
            Message = action.Message;
            AttachFrame = action.AttachFrame;
            DrawZoneAndBlob = action.DrawZoneAndBlob;
            // The list goes through CreateItemsCopy instead of being assigned by reference from
            // the source action.
            CameraIds = action.CameraIds.CreateItemsCopy();
        }


        public override object Clone()
        {
            return new CameraScriptMessengerAction(this);
        }


        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return (false);
            CameraScriptMessengerAction action = (CameraScriptMessengerAction)obj;
            // Reached only after base.Equals returns true; the camera lists are compared with
            // AreItemsEqual, the rest directly.
            return UserID == action.UserID && Message == action.Message && AttachFrame == action.AttachFrame && DrawZoneAndBlob == action.DrawZoneAndBlob && CameraIds.AreItemsEqual(action.CameraIds);
        }


        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
        {
            CameraScriptMessengerAction action = (CameraScriptMessengerAction)Clone();
            // Only the message text is templated; the receiver, camera list and flags are used as
            // configured.
            action.Message = ReplaceVariablesWithValues(action.Message, variables);
            return (action);
        }


        public override String GetUserParamsDescription()
        {
            // The description is the raw message template.
            return (Message);
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Formatter deserialization of a Serializable type does not run field initializers, so
            // data without this list would leave the field null; an empty list keeps the getter
            // and CurrentCameraOnly working.
            if (_cameraIds == null)
                _cameraIds = new List<Guid>();
        }
    }
}
