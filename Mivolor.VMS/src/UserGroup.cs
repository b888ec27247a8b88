/*
 * Adds a description, access rights and a password policy ID to a GroupedObject. Unlike User, the
 * Rights setter throws on null instead of substituting a default. Clone clones the rights and
 * copies the other fields. Equals checks base equality first, then compares its own three fields.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public sealed class UserGroup : GroupedObject
	{
		public string Description
		{
			get { return _description; }
			// The value is passed through Kernel.CutString with a limit of 1024.
			set { _description = Kernel.CutString(value,1024); }
		}

		public AccessRights Rights
		{
			get { return _rights; }
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				_rights = value;
			}
		}

		public Guid PasswordPolicyID { get; set; }

		private string        _description = String.Empty;
		private AccessRights  _rights = new AccessRights();

		public UserGroup()
		{}

		private UserGroup(UserGroup group)
			:base(group)
		{
			Description  = group.Description;
			Rights = (AccessRights)group.Rights.Clone();
			PasswordPolicyID = group.PasswordPolicyID;
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;
			// The cast requires base.Equals to return false for objects that are not UserGroups;
			// otherwise it throws InvalidCastException.
			UserGroup   group = (UserGroup)obj;
			return _description == group.Description &&
				   _rights.Equals(group.Rights) &&
				   PasswordPolicyID == group.PasswordPolicyID;
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		public override object Clone()
		{
			return new UserGroup(this);
		}
	}
}
