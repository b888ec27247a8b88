// A caller's part for the library: ask a video server for its status over CSPE.
// Usage: mono VmsClient.exe address port user password

using System;
using Mivolor.VMS;
using Mivolor.VMS.CSPE;

namespace VmsClient
{
	internal static class Program
	{
		private static int Main( string[] args )
		{
			// The server keeps password hashes, not passwords; the server's version is taken to be
			// the client's own.
			ConnectionInfo connection = new ConnectionInfo( args[ 0 ], int.Parse( args[ 1 ] ), args[ 2 ], Kernel.HashPassword( args[ 3 ] ),
				TransportProtocol.Http, ClientIdentifierHolder.Version );

			// Every request carries the caller's name, password hash and client identity.
			GetServerStatusRequest request = new GetServerStatusRequest( Guid.Empty );
			request.Configure( connection );

			try
			{
				ServerStatus status = RequestExecutor.ExecuteAndCheckResult<GetServerStatusResponse>( connection, request ).Result;
				Console.WriteLine( "{0}:{1}: memory used {2} MB, processor {3}%", connection.Address, connection.Port,
					status.UsedMemory / ( 1024 * 1024 ), status.PercentProcessorTime );
				return 0;
			}
			catch( Exception ex )
			{
				// A refused request rethrows the server's own exception (AccessException for a wrong
				// password).
				Console.Error.WriteLine( "{0}:{1}: {2}", connection.Address, connection.Port, ex.Message );
				return 1;
			}
		}
	}
}
