// This is an abstract class from which lie specific classes implementing user info (e.g. a class store Active Directory user's)
// Clone method must be created in each child class

using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// The base class for storing external user's information
    /// </summary>
    [Serializable]
    public abstract class ExternalUserInfo : ICloneable
    {
        public abstract object Clone();
    }

    /// <summary>
    /// The user information implementation for LDAP service
    /// </summary>
    [Serializable]
    public class ActiveDirectoryUserInfo : ExternalUserInfo
    {
        public string ObjectSid
        {
            get { return _objectSid; }
            // Null is stored as an empty string, so ObjectSid is never null; GetHashCode depends
            // on this.
            set { _objectSid = value ?? string.Empty; }
        }
        private string _objectSid = string.Empty;

        public ActiveDirectoryUserInfo()
        {
            
        }

        public ActiveDirectoryUserInfo(string objectSid)
        {
            if (objectSid == null)
            {
                throw new ArgumentNullException();
            }
            ObjectSid = objectSid;
        }

        /// <summary>
        /// Copy constructor used by Clone. Strings are immutable, so sharing the SID value is
        /// enough for an independent copy.
        /// </summary>
        public ActiveDirectoryUserInfo(ActiveDirectoryUserInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException();
            }
            ObjectSid = info.ObjectSid;
        }

        public override object Clone()
        {
            // Each derived class must supply its own Clone, because ExternalUserInfo declares it
            // abstract.
            return new ActiveDirectoryUserInfo(this);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact type match keeps Equals symmetric: a derived-class instance never equals an
            // ActiveDirectoryUserInfo.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            var info = (ActiveDirectoryUserInfo)obj;

            return ObjectSid == info.ObjectSid;
        }

        public override int GetHashCode()
        {
            // Equal SIDs give equal hashes, matching Equals; ObjectSid cannot be null here.
            return ObjectSid.GetHashCode();
        }
    }
}
