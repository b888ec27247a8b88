/*
 * Wraps an externally defined action by keeping it as serialized bytes instead of as an object.
 * SetRealAction serializes through Kernel.SerializeObject, and GetRealAction deserializes from
 * those bytes on each call; failures either way are logged and swallowed. Cloning copies the byte
 * array, and equality compares its contents.
 */
using System;
using System.Linq;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptExternalAction : CameraScriptAction
    {
        private Byte[] _realActionData;

        public override CameraScriptActionType Type => CameraScriptActionType.External;

        public CameraScriptExternalAction()
        {
        }


        protected CameraScriptExternalAction(CameraScriptExternalAction action)
            : base(action)
        {
            // A null source array stays null in the copy; otherwise a separate array is allocated,
            // so the clone and the source do not share one buffer.
            if (action._realActionData != null)
            {
                _realActionData = new byte[action._realActionData.Length];
                Array.Copy(action._realActionData, _realActionData, action._realActionData.Length);
            }
        }


        public override object Clone()
        {
            return new CameraScriptExternalAction(this);
        }


        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;
            CameraScriptExternalAction externalAction = (CameraScriptExternalAction)obj;
            // If either side has no data, the two are equal only when both are null; otherwise the
            // bytes are compared element by element.
            if (_realActionData == null || externalAction._realActionData == null)
                return _realActionData == externalAction._realActionData;
            return _realActionData.SequenceEqual(externalAction._realActionData);
        }


        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        public override CameraScriptAction Prepare(System.Collections.Generic.List<CameraScriptVariableValue> variables)
        {
            // There are no text settings to substitute into, so preparation is a plain clone.
            return (CameraScriptExternalAction)Clone();
        }


        public override string GetUserParamsDescription()
        {
            return string.Empty;
        }


        public IExternalAction GetRealAction()
        {
            try
            {
                // Changes made to the returned object are kept only if it is passed back to
                // SetRealAction, since the stored bytes change nowhere else.
                return (IExternalAction)Kernel.DeserializeObject(_realActionData);
            }
            catch (Exception ex)
            {
                DebugLog.Errors.WriteError("Cannot load external action.", ex);
                // A deserialization failure is logged and reported to the caller as null.
                return null;
            }
        }


        public void SetRealAction(IExternalAction value)
        {
            // A null value is ignored, so this method cannot clear the stored data.
            if (value != null)
            {
                try
                {
                    _realActionData = Kernel.SerializeObject(value);
                }
                catch (Exception ex)
                {
                    // On failure the previous bytes are kept unchanged.
                    DebugLog.Errors.WriteError("Cannot save external action.", ex);
                }
            }
        }
    }
}
