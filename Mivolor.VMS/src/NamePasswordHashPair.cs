using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Name and stored password hash; both are never null, and null input becomes empty.
    /// </summary>
    [Serializable]
    public class NamePasswordHashPair : ICloneable, INamed
    {
        private string _name = string.Empty;
        private string _passwordHash = string.Empty;

        #region INamed Members
        public string Name
        {
            get { return _name; }
            set { _name = value ?? string.Empty; }
        }

        #endregion

        public string PasswordHash
        {
            get { return _passwordHash; }
            set { _passwordHash = value ?? string.Empty; }
        }

        public NamePasswordHashPair()
        {
        }

        public NamePasswordHashPair(string name, string passwordHash)
        {
            Name = name;
            PasswordHash = passwordHash;
        }

        public virtual object Clone()
        {
            return new NamePasswordHashPair(Name, PasswordHash);
        }
    }

}
