/*
 * Holds a named server health reading: ID, name, value text and an error flag. Equals requires the
 * exact same type and all four fields equal. The hash uses only ID, so equal objects always hash
 * alike.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public class ServerHealthValue : INamedObject, System.ICloneable
	{
		private string _name = string.Empty;
		private string _value = string.Empty;

		public Guid ID { get; set; }

		public string Name
		{
			get { return _name; }
			// Null becomes an empty string, as for Value, so neither property ever returns null.
			set { _name = value ?? string.Empty; }
		}

		public string Value
		{
			get { return _value; }
			set { _value = value ?? string.Empty; }
		}

		public bool IsError { get; set; }

		public ServerHealthValue()
		{

		}

		public ServerHealthValue(ServerHealthValue value)
		{
			if (value == null)
				throw new System.ArgumentNullException(); // is null

			ID = value.ID;
			Name = value.Name;
			Value = value.Value;
			IsError = value.IsError;
		}

		public virtual object Clone()
		{
			return new ServerHealthValue(this);
		}

		public override bool Equals(object obj) 
		{
			if (ReferenceEquals(this, obj))
				return true;
			if (obj is null || GetType() != obj.GetType())
				return false;

			ServerHealthValue serverHealthValue = (ServerHealthValue)obj;
			return ID == serverHealthValue.ID
				&& Name == serverHealthValue.Name
				&& Value == serverHealthValue.Value
				&& IsError == serverHealthValue.IsError;
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}
	}
}
