/*
 * Script action that runs an application from a stored path and argument string. Prepare returns a
 * clone with script variables substituted into both strings and leaves the configured action
 * unchanged.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptApplicationAction : CameraScriptAction
    {
        public override CameraScriptActionType Type => CameraScriptActionType.RunApplication;

        private string _path = string.Empty;
        public string Path
        {
            get { return _path; }
            // Null is stored as empty, so variable substitution and equality always get a string.
            set { _path = value ?? string.Empty; }
        }

        private string _arguments = string.Empty;
        public string Arguments
        {
            get { return _arguments; }
            set { _arguments = value ?? string.Empty; }
        }

        public CameraScriptApplicationAction() { }

        protected CameraScriptApplicationAction(CameraScriptApplicationAction action) : base(action)
        {
            Path = action.Path;
            Arguments = action.Arguments;
        }

        public override object Clone() => new CameraScriptApplicationAction(this);

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;
            CameraScriptApplicationAction action = (CameraScriptApplicationAction)obj;
            return Path == action.Path && Arguments == action.Arguments;
        }

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Works on a clone so the stored template keeps its variable placeholders for the next
        /// run.
        /// </summary>
        public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
        {
            CameraScriptApplicationAction action = (CameraScriptApplicationAction)Clone();
            action.Path = ReplaceVariablesWithValues(action.Path, variables);
            action.Arguments = ReplaceVariablesWithValues(action.Arguments, variables);
            return action;
        }

        /// <summary>
        /// Path and arguments joined by one space; with empty arguments the text ends in a trailing
        /// space.
        /// </summary>
        public override string GetUserParamsDescription() => string.Format("{0} {1}", Path, Arguments);
    }
}
