// Starts the stand-ins for the product's recognition modules (see FRModuleStub, LPRModuleStub,
// NNModuleStub) on 127.0.0.1 until Enter is pressed (or Ctrl+C when run without input).
//   ModuleStubs.exe [fr|lpr|nn|all] [port]
// Without a port each listens on the port the library's wrappers use.
using System;
using System.Collections.Generic;
using System.Threading;
using Mivolor.VMS;

namespace Mivolor.Stubs.Modules
{
	public static class Program
	{
		public static Int32 Main(String[] args)
		{
			var which = args.Length > 0 ? args[0].ToLowerInvariant() : "all";
			var port = args.Length > 1 ? Int32.Parse(args[1]) : -1;

			if (Array.IndexOf(new[] { "fr", "lpr", "nn", "all" }, which) < 0 || (which == "all" && port >= 0))
			{
				Console.Error.WriteLine("Usage: ModuleStubs.exe [fr|lpr|nn|all] [port] (a port only with one module)");
				return 1;
			}

			var stubs = new List<ModuleStub>();
			if (which == "fr" || which == "all")
				Start(stubs, new FRModuleStub(), port, FRCameraModule.TcpPort);
			if (which == "lpr" || which == "all")
				Start(stubs, new LPRModuleStub(), port, LPRCameraModule.TcpPort);
			if (which == "nn" || which == "all")
				Start(stubs, new NNModuleStub(), port, NNConstants.TcpPort);

			Console.WriteLine("Press Enter (or Ctrl+C without a console) to stop.");
			if (Console.ReadLine() == null)
				Thread.Sleep(Timeout.Infinite);
			stubs.ForEach(s => s.Dispose());
			return 0;
		}

		private static void Start(List<ModuleStub> stubs, ModuleStub stub, Int32 port, Int32 defaultPort)
		{
			stub.Start(port >= 0 ? port : defaultPort);
			stubs.Add(stub);
			Console.WriteLine("{0} (version {1}) listens on 127.0.0.1:{2}", stub.GetType().Name, stub.Version, stub.Port);
		}
	}
}
