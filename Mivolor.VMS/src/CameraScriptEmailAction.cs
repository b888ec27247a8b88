/*
 * Script action that sends an e-mail and holds the sender, recipient, subject and message along
 * with server, credential and attachment settings. Prepare clones the action and substitutes
 * script variables into the subject, the message and the attachment name. It also wraps the
 * message in an HTML body with newlines turned into <br>. GetUserParamsDescription goes the other
 * way for display, turning <br> back into newlines and stripping tags.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptEmailAction : CameraScriptAction
    {
        public override CameraScriptActionType Type => CameraScriptActionType.SendEmail;

        private string _rcptFrom = string.Empty;
        public string RcptFrom
        {
            get { return _rcptFrom; }
            set { _rcptFrom = value ?? string.Empty; }
        }

        private string _rcptTo = string.Empty;
        public string RcptTo
        {
            get { return _rcptTo; }
            set { _rcptTo = value ?? string.Empty; }
        }

        private string _subject = string.Empty;
        public string Subject
        {
            get { return _subject; }
            set { _subject = value ?? string.Empty; }
        }

        private string _message = string.Empty;
        public string Message
        {
            get { return _message; }
            set { _message = value ?? string.Empty; }
        }

        private string _serverAddress = string.Empty;
        public string ServerAddress;

        private int _serverPort = 25;
        public int ServerPort
        {
            get { return _serverPort; }
            // Any non-positive port becomes 1, so both 0 and -25 store 1; the default is 25.
            set { _serverPort = (value > 0) ? value : 1; }
        }

        private string _userName = string.Empty;
        public string UserName
        {
            get { return _userName; }
            set { _userName = value ?? string.Empty; }
        }

        private string _password = string.Empty;
        public string Password
        {
            get { return _password; }
            set { _password = value ?? string.Empty; }
        }

        public bool EnableSsl { get; set; }

        public bool AttachFrame { get; set; }

        private string _attachFileName = string.Empty;
        public string AttachFileName
        {
            get { return _attachFileName; }
            set { _attachFileName = value ?? string.Empty; }
        }

        public bool DrawZoneAndBlob { get; set; }

        public CameraScriptEmailAction() { }

        /// <summary>
        /// Copies every setting after the base state, so Clone and Prepare start from a full copy.
        /// </summary>
        protected CameraScriptEmailAction(CameraScriptEmailAction action) : base(action)
        {
            RcptFrom = action.RcptFrom;
            RcptTo = action.RcptTo;
            Subject = action.Subject;
            Message = action.Message;
            ServerAddress = action.ServerAddress;
            ServerPort = action.ServerPort;
            UserName = action.UserName;
            Password = action.Password;
            EnableSsl = action.EnableSsl;
            AttachFrame = action.AttachFrame;
            AttachFileName = action.AttachFileName;
            DrawZoneAndBlob = action.DrawZoneAndBlob;
        }

        public override object Clone() => new CameraScriptEmailAction(this);

        /// <summary>
        /// After base equality, every setting has to match as well, credentials and attachment
        /// options included.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;
            CameraScriptEmailAction action = (CameraScriptEmailAction)obj;
            return
                RcptFrom == action.RcptFrom
                && RcptTo == action.RcptTo
                && Subject == action.Subject
                && Message == action.Message
                && ServerAddress == action.ServerAddress
                && ServerPort == action.ServerPort
                && UserName == action.UserName
                && Password == action.Password
                && EnableSsl == action.EnableSsl
                && AttachFrame == action.AttachFrame
                && AttachFileName == action.AttachFileName
                && DrawZoneAndBlob == action.DrawZoneAndBlob;
        }

        public override int GetHashCode() => base.GetHashCode();

        public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
        {
            // The clone keeps the configured text intact; only the returned copy carries resolved
            // values and HTML.
            CameraScriptEmailAction action = (CameraScriptEmailAction)Clone();
            action.Subject = ReplaceVariablesWithValues(action.Subject, variables);
            // Example: "Line1", newline, "Line2" becomes <html><body>Line1<br>Line2</body></html>.
            // Substitution runs before the newline replacement, so newlines inside variable values
            // also become <br>.
            action.Message = "<html><body>" + ReplaceVariablesWithValues(action.Message, variables).Replace(Environment.NewLine, "<br>") + "</body></html>";
            action.AttachFileName = ReplaceVariablesWithValues(action.AttachFileName, variables);
            return action;
        }

        public override string GetUserParamsDescription() => string.Format("{0} -> {1}\r\n{2}\r\n{3}", RcptFrom, RcptTo, Subject, GetMessageWithoutHtmlTags());

        /// <summary>
        /// Example: "&lt;html&gt;&lt;body&gt;A&lt;br&gt;B&lt;/body&gt;&lt;/html&gt;" gives A, a
        /// newline, then B; any text from &lt; to the next &gt; is dropped.
        /// </summary>
        private string GetMessageWithoutHtmlTags() => Regex.Replace(Message.Replace("<br>", Environment.NewLine), "<[^>]*>", string.Empty);
    }
}
