// Stands in for the listening side shared by the product's recognition modules (FRModule,
// LPRModule, NNModule): a TCP server on 127.0.0.1 that serves each connection of the library's
// TCPMessaging wrappers on its own thread until the client says Bye or closes.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace Mivolor.Stubs.Modules
{
	public abstract class ModuleStub : IDisposable
	{
		#region Private members

		private TcpListener _listener;
		private Thread _acceptThread;
		private readonly List<Socket> _clients = new List<Socket>();
		private readonly Object _syncRoot = new Object();

		#endregion

		#region Properties

		/// <summary>
		/// The port it listens on (the one it was given, or the one picked for port 0).
		/// </summary>
		public Int32 Port { get; private set; }

		/// <summary>
		/// The module version it reports: the stand-in's own assembly version.
		/// </summary>
		public Version Version { get { return Assembly.GetExecutingAssembly().GetName().Version; } }

		#endregion

		#region Methods

		public void Start(Int32 port)
		{
			_listener = new TcpListener(IPAddress.Loopback, port);
			_listener.Start();
			Port = ((IPEndPoint)_listener.LocalEndpoint).Port;

			_acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = GetType().Name };
			_acceptThread.Start();
		}

		public void Dispose()
		{
			if (_listener == null)
				return;

			_listener.Stop();
			_acceptThread.Join(5000);
			_listener = null;

			lock (_syncRoot)
			{
				foreach (var client in _clients)
					client.Close();

				_clients.Clear();
			}
		}

		/// <summary>
		/// Serves one connection: reads messages with the module's own TcpHelper and answers them
		/// until Bye. Reading from a closed connection throws, which ends the connection too.
		/// </summary>
		protected abstract void Serve(Socket socket);

		#endregion

		#region Private methods

		private void AcceptLoop()
		{
			while (true)
			{
				Socket socket;
				try
				{
					socket = _listener.AcceptSocket();
				}
				catch (Exception)
				{
					// The listener was stopped.
					break;
				}

				lock (_syncRoot)
					_clients.Add(socket);

				new Thread(() => ServeClient(socket)) { IsBackground = true, Name = GetType().Name + " client" }.Start();
			}
		}

		private void ServeClient(Socket socket)
		{
			try
			{
				Serve(socket);
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("{0}: connection ended: {1}", GetType().Name, ex.Message);
			}
			finally
			{
				lock (_syncRoot)
					_clients.Remove(socket);

				socket.Close();
			}
		}

		#endregion
	}
}
