// Starts one stand-in server of this folder on 127.0.0.1 until Ctrl+C:
//   ServerStubs.exe cspe <port> [user] [password]   the video server's CSPE endpoint (VideoServerStub)
//   ServerStubs.exe relay <port>                    the Telegram bot relay (TelegramRelayStub)

using System;
using System.Globalization;
using System.Threading;
using Mivolor.VMS;

namespace ServerStubs
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			StubHttpServer server;
			if (args.Length >= 2 && args[0] == "cspe")
				server = new VideoServerStub(int.Parse(args[1], CultureInfo.InvariantCulture),
					args.Length > 2 ? args[2] : "admin", Kernel.HashPassword(args.Length > 3 ? args[3] : String.Empty));
			else if (args.Length >= 2 && args[0] == "relay")
				server = new TelegramRelayStub(int.Parse(args[1], CultureInfo.InvariantCulture));
			else
			{
				Console.Error.WriteLine("Usage: ServerStubs.exe cspe <port> [user] [password] | relay <port>");
				return 1;
			}

			using (server)
			{
				var stop = new ManualResetEvent(false);
				Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
				server.Start();
				Console.WriteLine("{0} listens on http://127.0.0.1:{1}/", server.GetType().Name, server.Port);
				stop.WaitOne();
			}
			return 0;
		}
	}
}
