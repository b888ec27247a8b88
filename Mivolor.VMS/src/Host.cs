using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// A server host entry. Its address and description are cut to length, and its port is kept
    /// within 0..65535.
    /// </summary>
    [Serializable]
    public class Host : NamedObject
    {
        private string _description = string.Empty;
        private string _address = string.Empty;
        /// <summary>
        /// Also used as the fallback when Port is given an out-of-range value.
        /// </summary>
        private int _port = 11012;
        private bool _isMain;
        private HostType _type;

        public string Address
        {
            get { return _address; }
            set { _address = Kernel.CutString(value, 128); }
        }

        public int Port
        {
            get { return _port; }
            // An out-of-range value resets to the default instead of clamping: 70000 becomes
            // 11012, not 65535.
            set { _port = (value < 0 || value > 65535) ? 11012 : value; }
        }

        public bool IsMain
        {
            get { return _isMain; }
            set { _isMain = value; }
        }

        public HostType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = Kernel.CutString(value, 1024); }
        }

        #region Constructors

        public Host()
        {
        }

        /// <summary>
        /// Protected: copies go through Clone, and the base part of the object is copied first.
        /// </summary>
        protected Host(Host server) : base(server)
        {
            Address     = server.Address;
            Port        = server.Port;
            IsMain      = server.IsMain;
            Type        = server.Type;
            Description = server.Description;
        }

        #endregion Constructors

        #region Methods

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;

            Host host = (Host) obj;

            return Address        == host.Address &&
                   Port           == host.Port &&
                   IsMain         == host.IsMain &&
                   Type           == host.Type &&
                   Description    == host.Description;
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override object Clone()
        {
            return new Host(this);
        }
        #endregion Methods
    }
}
