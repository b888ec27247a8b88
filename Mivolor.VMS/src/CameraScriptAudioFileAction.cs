/*
 * Describes a script action that plays an audio file given by a path. The path may hold script
 * variables: Prepare clones the action and substitutes values into the clone's path, so the stored
 * template stays unchanged for later runs. Cloning goes through the protected copy constructor,
 * and equality adds the path to the base comparison.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptAudioFileAction : CameraScriptAction
    {
        // ==============================================================================================================================================
        // IMPLEMENTATION
        // ==============================================================================================================================================

        // Type --------------------
        public override CameraScriptActionType Type { get { return CameraScriptActionType.PlayAudioFile; } }

        // Path --------------------
        public string Path
        {
            get
            {
                return _path;
            }
            set
            {
                // Null is stored as an empty string, so Path is never null and the comparison in
                // Equals and the substitution in Prepare always get a string.
                _path = value??String.Empty;
            }
        }


        public CameraScriptAudioFileAction()
            : base()
        {
        }


        protected CameraScriptAudioFileAction(CameraScriptAudioFileAction action)
            : base(action)
        {
            Path = action.Path;
        }


        public override object Clone()
        {
            return new CameraScriptAudioFileAction(this);
        }


        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return (false);
            // This line runs only after base.Equals returns true; if obj were of another action
            // type, the cast would throw InvalidCastException.
            CameraScriptAudioFileAction action = (CameraScriptAudioFileAction)obj;
            return Path == action.Path;
        }


        public override int GetHashCode()
        {
            // Only the base hash is used, so actions that differ only in Path share a hash code,
            // which still agrees with Equals.
            return base.GetHashCode();
        }


        public override CameraScriptAction Prepare(System.Collections.Generic.List<CameraScriptVariableValue> variables)
        {
            CameraScriptAudioFileAction action = (CameraScriptAudioFileAction)Clone();
            action.Path = ReplaceVariablesWithValues(action.Path, variables);
            return (action);
        }


        public override String GetUserParamsDescription()
        {
            // The description is the raw path, with any variable placeholders still in it unless
            // called on a prepared clone.
            return (String.Format("{0}", Path));
        }


        private String _path = String.Empty;
    }
}
