/*
 * Describes a script action that sends an HTTP request to a URL, with optional credentials,
 * method, body encoding and body. Prepare clones the action and puts script variable values into
 * the URL and the body, leaving the stored action untouched for the next run. The URL is also the
 * description shown to the user.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptUrlAction : CameraScriptAction
    {
        #region CameraScriptAction

        public override CameraScriptActionType Type
        {
            get { return CameraScriptActionType.OpenCameraUrl; }
        }

        #endregion

        #region Properties

        public string Url
        {
            get { return _url; }
            // Null and empty input are both stored as an empty string, so these string properties
            // are never null and the == comparisons in Equals treat null and empty as the same.
            set { _url = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
        public string Username
        {
            get { return _username; }
            set { _username = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
        public string Password
        {
            get { return _password; }
            set { _password = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
        public HttpMethod Method { get; set; }
        public HttpEncodingType EncodingType { get; set; }
        public string RequestBody
        {
            get { return _requestBody; }
            set { _requestBody = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        #endregion

        #region Fields

        private string _url = string.Empty;
        private string _username = string.Empty;
        private string _password = string.Empty;
        private string _requestBody = string.Empty;

        #endregion

        #region Constructor

        public CameraScriptUrlAction()
        { }

        protected CameraScriptUrlAction(CameraScriptUrlAction action)
            : base(action)
        {
            Url = action.Url;
            Username = action.Username;
            Password = action.Password;
            Method = action.Method;
            EncodingType = action.EncodingType;
            RequestBody = action.RequestBody;
        }

        #endregion

        #region CameraScriptBaseAction

        public override object Clone()
        {
            return new CameraScriptUrlAction(this);
        }
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;
            CameraScriptUrlAction action = (CameraScriptUrlAction)obj;
            return
                this.Url == action.Url &&
                this.Username == action.Username &&
                this.Password == action.Password &&
                this.Method == action.Method &&
                this.EncodingType == action.EncodingType &&
                this.RequestBody == action.RequestBody;
        }
        public override int GetHashCode()
        {
            // Leaves the hash to the base type, so the request fields do not affect it; equal
            // actions still hash alike as long as the base keeps its own Equals and GetHashCode
            // consistent.
            return base.GetHashCode();
        }
        public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
        {
            // Working on a clone keeps the placeholders intact in the stored action. Username and
            // Password are copied as they are, with no substitution.
            CameraScriptUrlAction action = (CameraScriptUrlAction)this.Clone();
            action.Url = this.ReplaceVariablesWithValues(action.Url, variables);
            action.RequestBody = this.ReplaceVariablesWithValues(action.RequestBody, variables);
            return action;
        }
        public override string GetUserParamsDescription()
        {
            return this.Url;
        }

        #endregion
    }
}
