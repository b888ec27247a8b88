// Shared HTTP listening of the stand-in servers in this folder (VideoServerStub,
// TelegramRelayStub): an HttpListener on 127.0.0.1 and the port given, each request served on the
// thread pool.

using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Mivolor.VMS;

namespace ServerStubs
{
	public abstract class StubHttpServer : IDisposable
	{
		private readonly HttpListener _listener = new HttpListener();
		private Thread _thread;

		public int Port { get; }

		protected StubHttpServer(int port)
		{
			Port = port;
			_listener.Prefixes.Add(String.Format(CultureInfo.InvariantCulture, "http://127.0.0.1:{0}/", port));
		}

		public void Start()
		{
			_listener.Start();
			_thread = new Thread(Listen) { IsBackground = true, Name = GetType().Name };
			_thread.Start();
		}

		public void Dispose()
		{
			Kernel.TryDisposeObjectSafe(_listener);
			_thread?.Join(5000);
		}

		/// <summary>
		/// A port on 127.0.0.1 that nothing listens on at the moment of the call.
		/// </summary>
		public static int FindFreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		protected abstract void Process(HttpListenerContext context);

		private void Listen()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = _listener.GetContext();
				}
				catch (Exception)
				{
					// Closed by Dispose.
					break;
				}
				ThreadPool.QueueUserWorkItem(_ => Serve(context));
			}
		}

		private void Serve(HttpListenerContext context)
		{
			try
			{
				// Each answer closes its connection, so no client sends on one the server has let go.
				context.Response.KeepAlive = false;
				Process(context);
			}
			catch (Exception ex)
			{
				DebugLog.Errors.WriteError("Cannot serve " + context.Request.Url, ex);
				try
				{
					context.Response.StatusCode = (int)HttpStatusCode.InternalServerError;
				}
				catch
				{
					// The answer has already begun.
				}
			}
			finally
			{
				Kernel.TryDisposeObjectSafe(context.Response);
			}
		}
	}
}
