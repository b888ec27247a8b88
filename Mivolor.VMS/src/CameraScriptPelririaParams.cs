/*
 * Script filter params for Pelriria detector events, made of an optional required event type and
 * an optional required identity. CheckEventInfo passes an event only if every requirement that is
 * set matches. With neither requirement set, any event passes, including events that are not
 * Pelriria events.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptPelririaParams : CameraScriptParams
    {
        private PelririaEventType? _requiredType;
        public PelririaEventType? RequiredType
        {
            get { return _requiredType; }
            set { _requiredType = value; }
        }

        private string _requiredIdentity = string.Empty;
        public string RequiredIdentity
        {
            get { return _requiredIdentity; }
            set { _requiredIdentity = value ?? string.Empty; }
        }

        public bool IsTypeRequired => RequiredType.HasValue;

        /// <summary>
        /// An empty identity means no identity is required.
        /// </summary>
        public bool IsIdentityRequired => !string.IsNullOrEmpty(RequiredIdentity);

        public CameraScriptPelririaParams() { }

        protected CameraScriptPelririaParams(CameraScriptPelririaParams action)
        {
            if (action == null)
                throw new ArgumentNullException();
            RequiredType = action.RequiredType;
            RequiredIdentity = action.RequiredIdentity;
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;
            CameraScriptPelririaParams action = (CameraScriptPelririaParams)obj;
            return
                RequiredType == action.RequiredType
                && RequiredIdentity == action.RequiredIdentity;
        }

        public override object Clone() => new CameraScriptPelririaParams(this);

        public override bool IsTypeSupported(CameraEventType type) => TypeHasPelririaParams(type);

        public override bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData)
        {
            PelririaEventInfo se = eventInfo as PelririaEventInfo;
            // When a type is required, a non-Pelriria event or an event of another type fails.
            if (IsTypeRequired)
            {
                if (se == null || RequiredType != se.Type)
                    return false;
            }

            if (IsIdentityRequired)
            {
                // Identity matching ignores case, so requiring "Mic1" accepts "MIC1".
                if (se == null || string.Compare(RequiredIdentity, se.Identity, ignoreCase: true) != 0)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Only the Pelriria detector event type is supported by these params.
        /// </summary>
        public static bool TypeHasPelririaParams(CameraEventType type) => type == CameraEventType.PelririaDetector;
    }
}
