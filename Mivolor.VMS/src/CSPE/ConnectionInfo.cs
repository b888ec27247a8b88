/*
 * Carries the address, port, credentials, protocol and server version needed to reach a server;
 * string setters turn null into an empty string. Static helpers split a "host:port" server name
 * into its host and derive the CSPE and remoting ports from it.
 */
using System;

namespace Mivolor.VMS.CSPE
{
	public class ConnectionInfo
	{
		public string Address
		{
			get { return _address; }
			set { _address = value ?? string.Empty; }
		}

		public int Port { get; set; }

		public string Username
		{
			get { return _username; }
			set { _username = value ?? string.Empty; }
		}

		public string PasswordHash
		{
			get { return _passwordHash; }
			set { _passwordHash = value ?? string.Empty; }
		}

		public Version ServerVersion
		{
			get { return _serverVersion; }
			set { _serverVersion = value; }
		}

		public TransportProtocol Protocol { get; set; }

		private string _address = string.Empty;
		private string _username = string.Empty;
		private string _passwordHash = string.Empty;
		private Version _serverVersion;

		public ConnectionInfo() { }

		public ConnectionInfo(string address, int port, string username, string passwordHash, TransportProtocol protocol, Version serverVersion)
		{
			Address = address;
			Port = port;
			Username = username;
			PasswordHash = passwordHash;
			ServerVersion = serverVersion;
			Protocol = protocol;
		}

		/// <summary>
		/// Without server info, the default 11011 maps to 11012 and any other port to port + 1,
		/// e.g. 5000 gives 5001. With server info, the server's own gap between HTTP and remoting
		/// ports is kept, e.g. a server on 11011/11013 turns remoting 9000 into 9002.
		/// </summary>
		public static int SuggestHttpPort(int remotingPort, ServerInfo serverInfo)
		{
			if (serverInfo == null)
				return remotingPort == 11011 ? 11012 : remotingPort + 1;

			int serverHttpOffsetFromRemotingPort = serverInfo.HttpPort - serverInfo.RemotingPort;
			return remotingPort + serverHttpOffsetFromRemotingPort;
		}

		public static string GetServerHostName(string serverName)
		{
			if (serverName == null) throw new ArgumentNullException();

			var colonIndex = serverName.IndexOf(':');
			if (colonIndex == -1)
				return serverName;

			return serverName.Substring(0, colonIndex);
		}

		public static void GetServerPorts(string serverName, TransportProtocol protocol, out int serverCspePort, out int serverRemotingPort)
		{
			if (serverName == null) throw new ArgumentNullException();

			var colonIndex = serverName.IndexOf(':');

			// Configured defaults apply when the name has no colon.
			serverCspePort = protocol == TransportProtocol.Https ? GlobalAppConfig.HttpsPort : GlobalAppConfig.HttpPort;
			serverRemotingPort = GlobalAppConfig.RemotingPort;

			if (colonIndex != -1)
			{
				// A suffix after the colon replaces the default; if it does not parse, TryParse
				// leaves the port 0.
				int.TryParse(serverName.Substring(colonIndex + 1, serverName.Length - colonIndex - 1), out serverCspePort);
				// Remoting is taken as one below the CSPE port for HTTP and two below for HTTPS,
				// so "host:8081" over HTTP gives 8080.
				serverRemotingPort = protocol == TransportProtocol.Https ? serverCspePort - 2 : serverCspePort - 1;
			}
		}
	}
}
