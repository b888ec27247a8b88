/*
 * Describes a script action that opens an intercom lock, holding the device address, port, lock
 * number, credentials and device type. Setters keep the strings non-null and keep the port at 1 or
 * more and the lock number at 0 or more. Prepare returns a clone whose address has had script
 * variables substituted. Equality compares every setting, credentials included, on top of the base
 * comparison.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptOpenIntercomLockAction : CameraScriptAction
    {
        // ==============================================================================================================================================
        // IMPLEMENTATION
        // ==============================================================================================================================================

        // Type --------------------
        public override CameraScriptActionType Type { get { return CameraScriptActionType.OpenIntercomLock; } }

        // Address --------------------
        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                // Null is stored as empty, so Address is never null when variables are substituted
                // into it.
                _address = value??String.Empty;
            }
        }

        // Port --------------------
        public Int32 Port
        {
            get
            {
                return (_port);
            }
            set
            {
                // Values below 1, such as 0 or -5, are raised to 1; there is no upper limit.
                _port = value < 1 ? 1 : value;
            }
        }


        // LockNumber --------------------
        public Int32 LockNumber
        {
            get
            {
                return (_lockNumber);
            }
            set
            {
                // Negative values become 0, so 0 is the lowest lock number that can be stored.
                _lockNumber = value < 0 ? 0 : value;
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

        // DeviceType --------------------
        public IntercomDeviceType DeviceType { get; set; }


        public CameraScriptOpenIntercomLockAction()
            : base()
        {
        }


        protected CameraScriptOpenIntercomLockAction(CameraScriptOpenIntercomLockAction action)
            : base(action)
        {
            Address = action.Address;
            Port = action.Port;
            LockNumber = action.LockNumber;
            UserName = action.UserName;
            Password = action.Password;
            DeviceType = action.DeviceType;
        }


        public override object Clone()
        {
            return new CameraScriptOpenIntercomLockAction(this);
        }


        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return (false);
            CameraScriptOpenIntercomLockAction action = (CameraScriptOpenIntercomLockAction)obj;
            // Reached only after base.Equals returns true; the cast throws InvalidCastException
            // for any other action type.
            return( Address == action.Address && Port == action.Port && LockNumber == action.LockNumber && UserName == action.UserName && Password == action.Password && DeviceType == action.DeviceType);
        }


        public override int GetHashCode()
        {
            // Only the base hash is used, so actions that differ only in device settings share a
            // hash code.
            return base.GetHashCode();
        }


        public override CameraScriptAction Prepare(List<CameraScriptVariableValue> variables)
        {
            CameraScriptOpenIntercomLockAction action = (CameraScriptOpenIntercomLockAction)Clone();
            // Only Address takes script variables; the user name, password, port and lock number
            // are copied as stored.
            action.Address = ReplaceVariablesWithValues(action.Address, variables);
            return (action);
        }


        public override String GetUserParamsDescription()
        {
            // Credentials and lock number are left out; for example Address "door" with Port 80
            // gives "door 80".
            return( String.Format("{0} {1}", Address, Port));
        }


        private string _address = String.Empty;
        private string _userName = String.Empty;
        private string _password = String.Empty;
        /// <summary>
        /// Defaults are port 80 and lock 1; the field initializers assign them directly, not
        /// through the clamping setters.
        /// </summary>
        private Int32 _port = 80;
        private Int32 _lockNumber = 1;
    }

}
