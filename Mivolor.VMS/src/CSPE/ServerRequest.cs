/*
 * Defines the serializable base for all requests, carrying credentials, client ID, client version,
 * culture name and a redirect flag, plus the empty base response type and a parameterless server
 * info request. Configure copies these fields from a ConnectionInfo and from the process-wide
 * ClientIdentifierHolder.
 */
using System;
using System.Runtime.Serialization;

namespace Mivolor.VMS.CSPE
{
	[Serializable]
	public class ServerInfoRequest : ServerRequest
	{
		public ServerInfoRequest()
		{ }
	}

	[Serializable]
	public class ServerRequest
	{
		public string UserName
		{
			get { return _userName; }
			set { _userName = value ?? string.Empty; }
		}

		public string PasswordHash
		{
			get { return _passwordHash; }
			set { _passwordHash = value ?? string.Empty; }
		}

		public Guid ClientID
		{
			get { return _clientId; }
			set { _clientId = value; }
		}

		public Version ClientVersion
		{
			get { return _clientVersion; }
			set { _clientVersion = value; }
		}

		public string ClientCultureName
		{
			get { return _clientCultureName; }
			set { _clientCultureName = value; }
		}

		public bool DisableRedirect
		{
			get { return _disableRedirect; }
			set { _disableRedirect = value; }
		}

		private string _userName = string.Empty;
		private string _passwordHash = string.Empty;
		private Guid _clientId;
		private Version _clientVersion;
		private string _clientCultureName = string.Empty;
		private bool _disableRedirect;

		public ServerRequest() { }

		/// <summary>
		/// Copies only the base header fields from another request, not fields of its subtype.
		/// </summary>
		public ServerRequest(ServerRequest request)
		{
			if (request == null)
				throw new ArgumentNullException();

			UserName = request.UserName;
			PasswordHash = request.PasswordHash;
			ClientID = request.ClientID;
			ClientVersion = request.ClientVersion;
			ClientCultureName = request.ClientCultureName;
			DisableRedirect = request.DisableRedirect;
		}

		/// <summary>
		/// disableRedirect defaults to false, so calling Configure again clears a flag that was set
		/// earlier.
		/// </summary>
		public void Configure(ConnectionInfo connectionInfo, bool disableRedirect = false)
		{
			if (connectionInfo == null) throw new ArgumentNullException();

			UserName = connectionInfo.Username;
			PasswordHash = connectionInfo.PasswordHash;
			ClientID = ClientIdentifierHolder.ID;
			ClientVersion = ClientIdentifierHolder.Version;
			// The culture name comes from the current interface setting at the time Configure is
			// called.
			ClientCultureName = GlobalAppConfig.InterfaceCulture.Name;
			DisableRedirect = disableRedirect;
		}

		/// <summary>
		/// Field initializers do not run during deserialization, so data without a culture name
		/// leaves the field null; this restores the empty-string default.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// Backward compatibility.
			if (_clientCultureName == null)
				_clientCultureName = string.Empty;
		}
	}

	[Serializable]
	public class ServerResponse { }
}
