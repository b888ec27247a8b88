/*
 * End-to-end tests of RequestExecutor against a VideoServerStub listening on a free local port.
 * They check a typed answer, a server error rethrown as its exception, a long operation's result,
 * the certificate validation callback, and the error when nothing listens. xUnit creates a new
 * class instance per test, so each test starts its own stub and disposes it afterwards. Every
 * request is passed to Configure with its connection before it is executed.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Mivolor.VMS;
using Mivolor.VMS.CSPE;
using ServerStubs;
using Xunit;

namespace Mivolor.Tests
{
	public class CspeTests : IDisposable
	{
		private const string User = "operator";
		/// <summary>
		/// The stub refuses any request whose password hash is not this one.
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
			// Passing a port lets a test aim at a port where the stub is not listening.
			return new ConnectionInfo( "127.0.0.1", port ?? _server.Port, User, passwordHash, TransportProtocol.Http, ClientIdentifierHolder.Version );
		}

		/// <summary>
		/// Keeps the request's concrete type, so it can be passed inline to the executor.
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

			// The stub fills UsedMemory from its own process's working set, so it is above zero.
			Assert.True( response.Result.UsedMemory > 0 );
		}

		[Fact]
		public void ServerExceptionIsRethrown()
		{
			var connection = Connection( Kernel.HashPassword( "wrong" ) );

			// The stub answers with a ServerErrorResponse carrying an AccessException, and the
			// client is expected to throw that same type.
			Assert.Throws<AccessException>( () => RequestExecutor.ExecuteAndCheckResult<GetServerStatusResponse>( connection,
				Configured( new GetServerStatusRequest( _server.HostID ), connection ) ) );
		}

		[Fact]
		public void LongOperationReturnsItsResult()
		{
			var connection = Connection( PasswordHash );
			// The stub takes a health snapshot, stamped with the current time, for every request
			// before answering. This window and host therefore always include the snapshot taken
			// for this request.
			var reportParams = new ServerHealthReportParams { TimeFrom = DateTime.Now.AddMinutes( -1 ), TimeTo = DateTime.Now.AddMinutes( 1 ) };
			reportParams.HostIDs.Add( _server.HostID );

			var response = RequestExecutor.ExecuteLongOperationAndCheckResult<BuildServerHealthReportResponse>( connection,
				Configured( new BuildServerHealthReportRequest( _server.HostID, reportParams ), connection ) );

			Assert.NotEmpty( response.Result );
		}

		[Fact]
		public void OnlyValidCertificatesAreTrusted()
		{
			var connection = Connection( PasswordHash );
			// A request goes through RequestExecutor before the global callback is read and called
			// directly.
			RequestExecutor.ExecuteAndCheckResult<GetServerStatusResponse>( connection, Configured( new GetServerStatusRequest( _server.HostID ), connection ) );
			// A self-signed certificate issued to "CN=camera".
			var certificate = new X509Certificate( Convert.FromBase64String(
				"MIIBeTCCAR+gAwIBAgIUYkkhHAIuMz501Ptp6dK1STwimggwCgYIKoZIzj0EAwIwETEPMA0GA1UEAwwGY2FtZXJhMCAXDTI2MTIxNzE5MjExN1oYDzIxMjYxMTIzMTkyMTE3WjARMQ8wDQYDVQQDDAZjYW1lcmEwWTATBgcqhkjOPQIBBggqhkjOPQMBBwNCAARcvAwXLUGqEgKuSj17Izs/YDMKA0YBu/1fnBCN+OfX1q/ynvEHtpma8p0GxGHeyorukWNg/mIs4pkC+4Gdrg1Io1MwUTAdBgNVHQ4EFgQUc0FfBPlf4mS6xhJ6nhaiDLeuSsUwHwYDVR0jBBgwFoAUc0FfBPlf4mS6xhJ6nhaiDLeuSsUwDwYDVR0TAQH/BAUwAwEB/zAKBggqhkjOPQQDAgNIADBFAiEAqsi7oQH6D7zDkE8x4TBiX/bjUqAmMsgq5lp+xmmH3aICIAMF7V/jqybSOSk8nZKS2OiX4z0K1gOor6CFlJ90JPIO" ) );
			var check = ServicePointManager.ServerCertificateValidationCallback;

			// The same certificate is accepted with no policy errors and refused with chain
			// errors.
			Assert.True( check( null, certificate, null, SslPolicyErrors.None ) );
			Assert.False( check( null, certificate, null, SslPolicyErrors.RemoteCertificateChainErrors ) );
		}

		[Fact]
		public void NoServerGivesCameraClientException()
		{
			// A second free port is one the stub does not listen on. The failed connection is
			// expected to surface as CameraClientException.
			var connection = Connection( PasswordHash, StubHttpServer.FindFreePort() );

			Assert.Throws<CameraClientException>( () => RequestExecutor.ExecuteAndCheckResult( connection,
				Configured( new GetServerStatusRequest( _server.HostID ), connection ) ) );
		}
	}
}
