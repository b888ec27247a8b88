/*
 * Adds account settings to a GroupedObject: description, password, access rights, Telegram and
 * external-account data, an archive speed limit, a client ID filter, login restrictions, an idle
 * logout time, an access period and a timetable. Setters turn null into defaults or apply limits.
 * The copy constructor clones the reference-type members, so a Clone shares no mutable state with
 * its source. The root account is recognized only by its name, ignoring case. After
 * deserialization, any string or list field that came in as null is reset to a non-null default.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	[Serializable]
	public class User : GroupedObject
	{
		public static string RootUserName { get { return "admin"; } }
		private const string ROOT_USER_GUID = "{457B64CC-4DA6-40D7-ACF2-3BE94B3D8A4C}";
		public string Description
		{
			get	{ return _description; }
			// The value is passed through Kernel.CutString with a limit of 1024.
			set	{ _description = Kernel.CutString(value,1024); }
		}

		public bool Disabled { get; set; }

		public string Password
		{
			get { return _password; }
			// The value is passed through Kernel.CutString with a limit of 128. CreateRootUser
			// stores the result of Kernel.HashPassword here.
			set	{ _password = Kernel.CutString(value,128); }
		}

		public AccessRights Rights
		{
			get	{ return _rights; }
			// Null is replaced by a new AccessRights, so Rights is never null. Equals and the copy
			// constructor rely on this when they call its methods.
			set	{ _rights = value ?? new AccessRights(); }
		}

		public Guid TelegramSessionID { get; set; }

		public string TelegramGroupID
		{
			get { return _telegramGroupId; }
			set { _telegramGroupId = value ?? String.Empty; }
		}

		public ExternalUserInfo ExternalInfo { get; set; }

		public int MaxArchiveSpeed
		{
			get	{ return _maxArchiveSpeed;	}
			// The value is passed through LimitToRange with bounds 0 and 64.
			set	{ _maxArchiveSpeed = value.LimitToRange(0,64); }
		}

		public string ClientIDFilter
		{
			get { return _clientIdFilter; }
			set { _clientIdFilter = value ?? String.Empty; }
		}

		public bool BlockRemoteLogin { get; set; }

		public bool BlockSecondaryLogin { get; set; }

		public bool ForcePasswordChangeAtLogin { get; set; }

		public int IdleTimeToAutoLogoutMin
		{
			get { return _idleTimeToAutoLogoutMin; }
			// Negative values become 0.
			set { _idleTimeToAutoLogoutMin = value >= 0 ? value : 0; }
		}

		public DateTimePeriod AccessPeriod { get; set; }

		public List<TimeTableLine> AccessTimeTable
		{
			get	{ return _accessTimeTable; }
			set { _accessTimeTable = value ?? new List<TimeTableLine>(); }
		}
		/// <summary>
		/// Goes through IsRootUserName, which throws when Name is null.
		/// </summary>
		public bool IsRootUser { get { return IsRootUserName(Name); } }
		public bool IsExternalUser { get { return ExternalInfo != null; } }
		public bool IsTelegramEnabled { get	{ return TelegramSessionID != Guid.Empty; } }
		/// <summary>
		/// Only a positive MaxArchiveSpeed counts as a limit.
		/// </summary>
		public bool IsMaxArchiveSpeedLimited { get { return MaxArchiveSpeed > 0; } }
		public bool IsClientIDFilterEnabled { get { return !String.IsNullOrWhiteSpace(ClientIDFilter); } }

		private string             _description = String.Empty;
		private string             _password = String.Empty;
		private string             _clientIdFilter = String.Empty;
		private AccessRights       _rights = new AccessRights();
		private List<TimeTableLine> _accessTimeTable = new List<TimeTableLine>();
		private string             _telegramGroupId = String.Empty;
		private int                _maxArchiveSpeed;
		private int                _idleTimeToAutoLogoutMin;

		public User()
		{}

		/// <summary>
		/// Rights, ExternalInfo, AccessPeriod and each timetable line are cloned. Strings and
		/// values are copied directly through the setters.
		/// </summary>
		protected User(User user)
			: base(user)
		{
			Description = user.Description;
			Disabled = user.Disabled;
			Password = user.Password;
			Rights = (AccessRights)user.Rights.Clone();
			ExternalInfo    = (user.ExternalInfo != null) ? (ExternalUserInfo)user.ExternalInfo.Clone() : null;
			TelegramSessionID = user.TelegramSessionID;
			TelegramGroupID = user.TelegramGroupID;
			MaxArchiveSpeed = user.MaxArchiveSpeed;
			ClientIDFilter = user.ClientIDFilter;
			BlockRemoteLogin = user.BlockRemoteLogin;
			BlockSecondaryLogin = user.BlockSecondaryLogin;
			ForcePasswordChangeAtLogin = user.ForcePasswordChangeAtLogin;
			IdleTimeToAutoLogoutMin = user.IdleTimeToAutoLogoutMin;
			AccessPeriod = (user.AccessPeriod != null) ? (DateTimePeriod)user.AccessPeriod.Clone() : null;
			AccessTimeTable = user.AccessTimeTable.CloneAllItems();
		}

		public override bool Equals(object obj)
		{
			// The cast below requires base.Equals to return false for objects that are not Users;
			// otherwise it throws InvalidCastException.
			if (!base.Equals(obj))
				return false;
			User    user = (User)obj;
			return Description == user.Description &&
				   Disabled == user.Disabled && 
				   Password == user.Password &&
				   Rights.Equals(user.Rights) && 
				   Equals(ExternalInfo,user.ExternalInfo) && 
				   TelegramSessionID == user.TelegramSessionID && 
				   TelegramGroupID == user.TelegramGroupID &&
				   MaxArchiveSpeed == user.MaxArchiveSpeed && 
				   ClientIDFilter == user.ClientIDFilter && 
				   BlockRemoteLogin == user.BlockRemoteLogin && 
				   BlockSecondaryLogin == user.BlockSecondaryLogin &&
				   ForcePasswordChangeAtLogin == user.ForcePasswordChangeAtLogin && 
				   IdleTimeToAutoLogoutMin == user.IdleTimeToAutoLogoutMin &&
				   Equals(AccessPeriod,user.AccessPeriod) &&
				   AccessTimeTable.AreItemsEqual(user.AccessTimeTable);
		}

		public override int GetHashCode()
		{
			// Hashes the ID only, so users that compare equal under Equals have the same hash.
			return ID.GetHashCode();
		}

		public override object Clone()
		{
			return new User(this);
		}

		/// <summary>
		/// Each call builds a root user with the same fixed ID and the name "admin". Its password
		/// is Kernel.HashPassword of an empty string, and it has the Administration role.
		/// </summary>
		public static User CreateRootUser()
		{
			User result = new User();
			result.ID          = new Guid(ROOT_USER_GUID);
			result.Name        = RootUserName;
			result.Description = Properties.Resources.User_RootUserDescription;
			result.Password    = Kernel.HashPassword(String.Empty);
			result.Rights.SetRole(SecurityRole.Administration,true);

			return result;
		}

		public static bool IsRootUserName(string name)
		{
			if (name == null)
				throw new ArgumentNullException();

			// Ignores case, so "Admin" and "ADMIN" are also root.
			return String.Equals(name, RootUserName, StringComparison.OrdinalIgnoreCase);
		}

		public static bool ContainsRootUser(List<User> users)
		{
			if (users == null)
				throw new ArgumentNullException();
			foreach (User user in users)
			{
				if (user.IsRootUser)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Runs after deserialization and replaces null fields with empty defaults, so the getters
		/// never return null for these three.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized]
		void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			if (_clientIdFilter == null)
				_clientIdFilter = String.Empty;

			if (_telegramGroupId == null)
				_telegramGroupId = String.Empty;

			if (_accessTimeTable == null)
				_accessTimeTable = new List<TimeTableLine>();
		}
	}
}
