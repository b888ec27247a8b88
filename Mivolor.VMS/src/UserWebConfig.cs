using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Per-user web client settings kept as one opaque string.
    /// </summary>
    [Serializable]
    public class UserWebConfig : ICloneable
    {
        private string _configData = string.Empty;

        public Guid UserID
        {
            get;
            set;
        }

        public string ConfigData
        {
            get { return _configData; }
            set { _configData = value ?? string.Empty; }
        }

        public UserWebConfig()
        {
        }

        /// <summary>
        /// Protected: copies are made through Clone.
        /// </summary>
        protected UserWebConfig(UserWebConfig config)
        {
            Kernel.ThrowIfNull(config);

            UserID     = config.UserID;
            ConfigData = config.ConfigData;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            if (obj == null || GetType() != obj.GetType())
                return false;

            UserWebConfig config = (UserWebConfig) obj;

            return UserID == config.UserID && ConfigData == config.ConfigData;
        }

        public override int GetHashCode()
        {
            // Hashes on UserID only; ConfigData is still compared by Equals.
            return UserID.GetHashCode();
        }

        public object Clone()
        {
            return new UserWebConfig(this);
        }
    }
}
