/*
 * Describes a script action that sends an impulse to a networked relay device given by address,
 * credentials, port and device type. The port is held at 1 or more, and the duration passes
 * through LimitToRange(0, 10000). Prepare does no variable substitution and returns a plain clone.
 * Equality compares every setting, credentials included, on top of the base comparison.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptSendIORelayImpulseAction : CameraScriptAction
    {
        // ==============================================================================================================================================
        // IMPLEMENTATION
        // ==============================================================================================================================================

        // Type --------------------
        public override CameraScriptActionType Type { get { return CameraScriptActionType.SendIORelayImpulse; } }

        // Address --------------------
        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                // Null is stored as empty, so Address is never null.
                _address = value??String.Empty;
            }
        }

        // UserName --------------------
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                // The user name and password setters store null as empty, so Equals compares plain
                // strings.
                _userName = value??String.Empty;
            }
        }

        // Password --------------------
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value??String.Empty;
            }
        }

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
                // Values are passed through LimitToRange(0, 10000); the field default of 100 is
                // assigned directly.
                _duration = value.LimitToRange(0, 10000);
            }
        }

        // DeviceType --------------------
        public RelayDeviceType DeviceType { get; set; }


        public CameraScriptSendIORelayImpulseAction()
            : base()
        {
        }


        protected CameraScriptSendIORelayImpulseAction(CameraScriptSendIORelayImpulseAction action)
            : base(action)
        {
            Address = action.Address;
            UserName = action.UserName;            
            Password = action.Password;            
            Port = action.Port;
            IsInverse = action.IsInverse;
            DeviceType = action.DeviceType;
            // Assigned through the setters, so the copied values pass the same checks as any other
            // assignment.
            DurationMs = action.DurationMs;
        }


        public override object Clone()
        {
            return new CameraScriptSendIORelayImpulseAction(this);
        }


        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return (false);
            CameraScriptSendIORelayImpulseAction action = (CameraScriptSendIORelayImpulseAction)obj;
            // Reached only after base.Equals returns true; the cast throws InvalidCastException
            // for any other action type.
            return Address == action.Address && UserName == action.UserName && Password == action.Password && Port == action.Port && IsInverse == action.IsInverse && DeviceType == action.DeviceType && DurationMs == action.DurationMs;
        }


        public override int GetHashCode()
        {
            // Only the base hash is used, so actions that differ only in relay settings share a
            // hash code.
            return base.GetHashCode();
        }


        public override CameraScriptAction Prepare(System.Collections.Generic.List<CameraScriptVariableValue> variables)
        {
            // Neither the address nor any other setting takes script variables here, so
            // preparation is a plain clone.
            return ((CameraScriptSendIORelayImpulseAction)Clone());
        }


        public override String GetUserParamsDescription()
        {
            // Shows address, port and pulse levels; for example Address "relay", Port 3 and
            // IsInverse true give "relay, 3: 1->0->1", while false gives "relay, 3: 0->1->0".
            return (String.Format("{0}, {1}: {2}->{3}->{4}", Address, Port, IsInverse ? "1" : "0", IsInverse ? "0" : "1", IsInverse ? "1" : "0"));
        }


        private String _address = String.Empty;
        private Int32 _port = 1;
        /// <summary>
        /// Defaults are port 1 and a duration of 100 ms, assigned directly and not through the
        /// setters.
        /// </summary>
        private Int32 _duration = 100;

        private String _userName = String.Empty;
        private String _password = String.Empty;
    }
}
