using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// User-defined action bound to one host, which can be disabled.
    /// </summary>
    [Serializable]
    public class UserAction : NamedObject, IHosted
    {
        /// <summary>
        /// Stored here for version checks elsewhere.
        /// </summary>
        public static readonly Version MinimumVersion = new Version(1, 9, 10, 782);

        private string _description = string.Empty;

        public Guid HostID { get; set; }

        public string Description
        {
            get { return _description; }
            set { _description = Kernel.CutString(value, 1024); }
        }

        public bool Disabled { get; set; }

        public UserAction() : base()
        {
        }

        public UserAction(UserAction action) : base(action)
        {
            HostID      = action.HostID;
            Description = action.Description;
            Disabled    = action.Disabled;
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;

            // This cast is safe because base.Equals returning true has already matched the type.
            var action = (UserAction)obj;

            return HostID      == action.HostID &&
                    Description == action.Description &&
                    Disabled    == action.Disabled;
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override object Clone()
        {
            return new UserAction(this);
        }
    }
}
