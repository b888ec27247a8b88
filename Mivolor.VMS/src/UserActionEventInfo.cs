/*
 * Event info that carries only the ID of a user action;
 * CameraScriptUserActionParams.CheckEventInfo matches events against this ID. Both user
 * descriptions are empty, and the CSV form holds only the ID. Copies go through the copy
 * constructor, which copies the ID after the base copy.
 */
using System;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
    [Serializable]
    public class UserActionEventInfo : CameraEventInfo
    {
        public Guid UserActionID { get; set; }

        public UserActionEventInfo()
        {
        }

        public UserActionEventInfo(UserActionEventInfo ei, bool suppressFrame = false)
            : base(ei)
        {
            UserActionID = ei.UserActionID;
        }

        public override string GetShortUserDescription()
        {
            return string.Empty;
        }

        public override string GetLongUserDescription()
        {
            return string.Empty;
        }

        public override string GetCsvDescription()
        {
            // The Guid is written in its default hyphenated form, with no quoting.
            return "UserActionID=" + UserActionID.ToString();
        }

        public override object Clone()
        {
            return new UserActionEventInfo(this);
        }

        public object CloneWithoutFrame()
        {
            return new UserActionEventInfo(this, true);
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
