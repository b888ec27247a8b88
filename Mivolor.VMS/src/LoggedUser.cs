/*
 * Describes one logged-in client session: the user's ID, session ID, client address, version, type
 * and login time. The string setters turn null into an empty string. Search looks a session up by
 * its ID string in a list. GetSessionIDAsGuid reads the session ID as a Guid.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	[Serializable]
	public sealed class LoggedUser : ICloneable
	{
		public Guid UserID { get; set; }

		public string SessionID
		{
			get { return _sessionID; }
			set { _sessionID = value != null ? value : String.Empty; }
		}

		public string ClientAddress
		{
			get { return _clientAddress; }
			set { _clientAddress = value != null ? value : String.Empty; }
		}

		public string ClientVersion
		{
			get { return _clientVersion; }
			set { _clientVersion = value != null ? value : String.Empty; }
		}

		public DateTime LoginTime { get; set; }

		public LoggedUserType ClientType { get; set; }

		private string _clientAddress = String.Empty;
		private string _sessionID = String.Empty;
		private string _clientVersion = String.Empty;


		public LoggedUser()
		{ }

		/// <summary>
		/// Public copy constructor that Clone also uses. It copies every field through the setters.
		/// </summary>
		public LoggedUser(LoggedUser lUser)
		{
			if (lUser == null)
				throw new ArgumentNullException();

			UserID        = lUser.UserID;
			SessionID     = lUser.SessionID;
			ClientAddress = lUser.ClientAddress;
			ClientVersion = lUser.ClientVersion;
			ClientType    = lUser.ClientType;
			LoginTime     = lUser.LoginTime;
		}

		public object Clone()
		{
			return new LoggedUser(this);
		}

		public Guid GetSessionIDAsGuid()
		{
			Guid    result = Guid.Empty;

			// If SessionID is not a valid GUID, TryParse leaves result as Guid.Empty, and that is
			// what the method returns.
			Guid.TryParse(SessionID, out result);

			return result;
		}

		/// <summary>
		/// Returns the first entry whose SessionID matches exactly (ordinal, case-sensitive), or
		/// null if none does.
		/// </summary>
		public static LoggedUser Search(List<LoggedUser> list, string sessionId)
		{
			if (list == null)
				throw new ArgumentNullException();

			foreach (LoggedUser item in list)
			{
				if (item.SessionID == sessionId)
					return item;
			}
			return null;
		}
	}
}
