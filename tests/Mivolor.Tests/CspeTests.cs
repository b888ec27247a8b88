using System;
using Mivolor.VMS;
using Mivolor.VMS.CSPE;
using ServerStubs;
using Xunit;

namespace Mivolor.Tests
{
	/// <summary>
	/// xUnit builds a new instance per test, so each test gets its own stub server, started here
	/// and disposed afterwards.
	/// </summary>
	public class CspeTests : IDisposable
	{
		private const string User = "operator";
		/// <summary>
		/// The stub expects the hash, so clients pass the output of Kernel.HashPassword, not the
		/// plain password.
		/// </summary>
		private static readonly string PasswordHash = Kernel.HashPassword( "secret" );

		private readonly VideoServerStub _server = new VideoServerStub( StubHttpServer.FindFreePort(), User, PasswordHash );

		public CspeTests()
		{
			_server.Start();
		}

		public void Dispose()
		{
			_server.Dispose();
		}

		private ConnectionInfo Connection( string passwordHash, int? port = null )
		{
			return new ConnectionInfo( "127.0.0.1", port ?? _server.Port, User, passwordHash, TransportProtocol.Http, ClientIdentifierHolder.Version );
		}

		/// <summary>
		/// Requests are configured with the same connection they are sent over.
		/// </summary>
		private static T Configured<T>( T request, ConnectionInfo connection ) where T : ServerRequest
		{
			request.Configure( connection );
			return request;
		}

		[Fact]
		public void RequestReturnsTypedResponse()
		{
			var connection = Connection( PasswordHash );

			var response = RequestExecutor.ExecuteAndCheckResult<GetServerStatusResponse>( connection,
				Configured( new GetServerStatusRequest( _server.HostID ), connection ) );

			Assert.True( response.Result.UsedMemory > 0 );
		}

		[Fact]
		public void ServerExceptionIsRethrown()
		{
			// The server's refusal of a wrong password is raised on the client as AccessException.
			var connection = Connection( Kernel.HashPassword( "wrong" ) );

			Assert.Throws<AccessException>( () => RequestExecutor.ExecuteAndCheckResult<GetServerStatusResponse>( connection,
				Configured( new GetServerStatusRequest( _server.HostID ), connection ) ) );
		}

		[Fact]
		public void LongOperationReturnsItsResult()
		{
			var connection = Connection( PasswordHash );
			// The window spans now so that the report covers the time the stub runs.
			var reportParams = new ServerHealthReportParams { TimeFrom = DateTime.Now.AddMinutes( -1 ), TimeTo = DateTime.Now.AddMinutes( 1 ) };
			reportParams.HostIDs.Add( _server.HostID );

			var response = RequestExecutor.ExecuteLongOperationAndCheckResult<BuildServerHealthReportResponse>( connection,
				Configured( new BuildServerHealthReportRequest( _server.HostID, reportParams ), connection ) );

			Assert.NotEmpty( response.Result );
		}

		[Fact]
		public void NoServerGivesCameraClientException()
		{
			// A free port with no listener: the connection failure surfaces as
			// CameraClientException.
			var connection = Connection( PasswordHash, StubHttpServer.FindFreePort() );

			Assert.Throws<CameraClientException>( () => RequestExecutor.ExecuteAndCheckResult( connection,
				Configured( new GetServerStatusRequest( _server.HostID ), connection ) ) );
		}
	}
}
