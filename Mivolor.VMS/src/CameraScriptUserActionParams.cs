/*
 * Script parameters that match camera events of the UserAction type. They can be narrowed to one
 * user action by ID. CheckEventInfo accepts any UserActionEventInfo when UserActionID is
 * Guid.Empty; otherwise it accepts only an event with the same ID. Equality adds the ID comparison
 * on top of the base comparison.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptUserActionParams : CameraScriptParams
    {
        public Guid UserActionID { get; set; }

        public CameraScriptUserActionParams()
        {
        }

        protected CameraScriptUserActionParams(CameraScriptUserActionParams parms)
        {
            if (parms == null) throw new ArgumentNullException();
            UserActionID = parms.UserActionID;
        }

        public override bool Equals(object obj)
        {
            // The cast below runs only after the base comparison has passed.
            if (!base.Equals(obj))
            {
                return false;
            }
            CameraScriptUserActionParams csuap = (CameraScriptUserActionParams)obj;
            return (UserActionID == csuap.UserActionID);
        }

        public override int GetHashCode()
        {
            // The hash depends only on the runtime type, so instances that differ only in ID share
            // a hash. This is still consistent with Equals.
            return GetType().GetHashCode();
        }

        public override object Clone()
        {
            return new CameraScriptUserActionParams(this);
        }

        public override bool IsTypeSupported(CameraEventType type)
        {
            return TypeHasUserActionParams(type);
        }

        public override bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData)
        {
            UserActionEventInfo ueInfo = eventInfo as UserActionEventInfo;
            // An event of any other class yields null from the as-cast and is rejected.
            return ueInfo != null
                && (UserActionID == Guid.Empty || UserActionID == ueInfo.UserActionID);
        }

        public static bool TypeHasUserActionParams(CameraEventType type)
        {
            return type == CameraEventType.UserAction;
        }
        #region Serialization

        /// <summary>
        /// The deserialization hook is empty; the ID is restored by normal serialization.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
        }

        #endregion
    }
}
