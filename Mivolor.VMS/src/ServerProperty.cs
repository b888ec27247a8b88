/*
 * Stores one server setting as a key and value. Both constructors pass their arguments through the
 * Key and Value setters. Equals compares key and value exactly, while Search matches keys
 * case-insensitively after trimming. DBVersionKey and HostIDKey are the key names this type
 * provides.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public sealed class ServerProperty : ICloneable
	{
		public static string DBVersionKey = "DBVersion";
		public static string HostIDKey = "HostID";

        public string Key
        {
            get { return _key; }
            // The value is passed through Kernel.CutString with a limit of 32.
            set { _key = Kernel.CutString(value, 32); }
        }

		public string Value
		{
			get { return _value; }
			set
			{
				if (value == null)
					throw new ArgumentNullException();
				_value = value;
			}
		}

		private string  _key = String.Empty;
		private string  _value = String.Empty;

		public ServerProperty()
		{
		}

		public ServerProperty(string key, 
							  string value)
		{
			Key = key;
			Value = value;
		}

        private ServerProperty(ServerProperty property)
        {
			if (property == null)
				throw new ArgumentNullException();

			Key   = property.Key;
			Value = property.Value;
        }

        public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(this, obj))
		        return true;
	        if (obj == null || GetType() != obj.GetType())
		        return false;

            ServerProperty      property = (ServerProperty)obj;

			// An exact, case-sensitive comparison, so "HostID" and "hostid" are different here
			// even though Search treats them as the same key.
			return _key   == property.Key &&
				   _value == property.Value;
        }

        public override int GetHashCode()
        {
            // Hashes the key only, which stays consistent with Equals.
            return _key.GetHashCode();
        }

        public object Clone()
        {
            return new ServerProperty(this);
        }

		public static ServerProperty Search(List<ServerProperty> list,
											string               key)
		{
			if (list == null)
				throw new ArgumentNullException("list");

			// A null key throws NullReferenceException here. For example, " HostID " becomes
			// "hostid" and matches an item whose Key is "HOSTID".
			key = key.Trim().ToLowerInvariant();

			foreach (ServerProperty item in list)
			{
				if (item.Key.Trim().ToLowerInvariant() == key)
					return item;
			}
			return null;
		}
    }
}
