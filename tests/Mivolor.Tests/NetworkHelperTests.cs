/*
 * Tests the network helpers: connecting a socket with a timeout, enabling TLS 1.2, building HTTP
 * and RTSP URIs, reading an address and port back, and expanding an IPv4 range into scan
 * addresses. Every socket test uses loopback and port 0, so the operating system picks a free port
 * and no fixed port is needed.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	public class NetworkHelperTests
	{
		[Fact]
		public void SocketConnectsToALocalListenerWithinTheTimeout()
		{
			// Port 0 asks the operating system for a free port; the real one is read back from
			// LocalEndpoint.
			var listener = new TcpListener( IPAddress.Loopback, 0 );
			listener.Start();
			try
			{
				int port = ( (IPEndPoint)listener.LocalEndpoint ).Port;
				using( var socket = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp ) )
				{
					NetworkHelper.ConnectSocketWithTimeout( socket, "127.0.0.1", port, 5000 );

					Assert.True( socket.Connected );
					// The helper must leave the socket in blocking mode after it connects, or
					// later plain Send and Receive calls would behave differently.
					Assert.True( socket.Blocking );
				}
			}
			finally
			{
				listener.Stop();
			}
		}

		[Fact]
		public void ConnectFailsOnAFullQueueOrAClosedPort()
		{
			using( var listener = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp ) )
			{
				listener.Bind( new IPEndPoint( IPAddress.Loopback, 0 ) );
				// A backlog of 0 and no Accept calls: the first few connections may still be
				// queued, so later attempts are left waiting until the 200 ms limit runs out.
				listener.Listen( 0 );
				int port = ( (IPEndPoint)listener.LocalEndPoint ).Port;
				var sockets = new List<Socket>();
				try
				{
					Exception error = null;
					// At most 8 attempts, stopping at the first exception, since the number the
					// operating system queues before refusing varies.
					for( int i = 0; i < 8 && error == null; i++ )
					{
						var socket = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
						sockets.Add( socket );
						error = Xunit.Record.Exception( () => NetworkHelper.ConnectSocketWithTimeout( socket, "127.0.0.1", port, 200 ) );
					}
					Assert.IsType<TimeoutException>( error );
				}
				finally
				{
					// Closes every socket tried, including the ones that connected into the
					// backlog.
					sockets.ForEach( s => s.Close() );
				}
			}
			int closedPort;
			// Bound but never listening, then disposed: the port has no listener, so a connect is
			// refused at once instead of timing out.
			using( var closed = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp ) )
			{
				closed.Bind( new IPEndPoint( IPAddress.Loopback, 0 ) );
				closedPort = ( (IPEndPoint)closed.LocalEndPoint ).Port;
			}
			using( var socket = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp ) )
				Assert.Equal( SocketError.ConnectionRefused, Assert.Throws<SocketException>( () => NetworkHelper.ConnectSocketWithTimeout( socket, "127.0.0.1", closedPort, 5000 ) ).SocketErrorCode );
			Assert.Throws<ArgumentNullException>( () => NetworkHelper.ConnectSocketWithTimeout( null, "127.0.0.1", 1, 100 ) );
		}

		[Fact]
		public void Tls12IsEnabledAndSsl3IsNot()
		{
			// Checks the flags as a bitmask: Tls12 must be set and Ssl3 cleared, whatever other
			// protocols stay on.
			Assert.True( NetworkHelper.EnableTls12Safe() );
			Assert.Equal( SecurityProtocolType.Tls12, ServicePointManager.SecurityProtocol & SecurityProtocolType.Tls12 );
			Assert.Equal( (SecurityProtocolType) 0, ServicePointManager.SecurityProtocol & SecurityProtocolType.Ssl3 );
		}

		[Fact]
		public void UrisCarryPortOnlyWhenNotDefaultAndJoinParams()
		{
			// Port 80 is left out of an http URI, and the params string is appended as given.
			Assert.Equal( "http://cam.local/video.cgi?res=1&fps=5", NetworkHelper.CreateHttpUri( "cam.local", 80, "video.cgi?res=1", "&fps=5" ) );
			Assert.Equal( "http://10.0.0.2:8080/snap?x=1", NetworkHelper.CreateHttpUri( "10.0.0.2", 8080, "/snap/", "?x=1" ) );
			Assert.Equal( "http://10.0.0.2", NetworkHelper.CreateHttpUri( "10.0.0.2", 80, null, null ) );
			Assert.Equal( "rtsp://10.0.0.2/live/ch1", NetworkHelper.CreateRtspUri( "10.0.0.2", 554, "live", "/ch1" ) );
			Assert.Equal( "rtsp://10.0.0.2:8554/live", NetworkHelper.CreateRtspUri( "10.0.0.2", 8554, "/live", string.Empty ) );
			Assert.Throws<ArgumentNullException>( () => NetworkHelper.CreateRtspUri( null, 554, "", "" ) );
		}

		[Fact]
		public void AddressAndPortAreReadFromUrisAndPlainStrings()
		{
			string address;
			int port;
			// A port in the string wins over the default; without one, the default passed in is
			// used.
			NetworkHelper.ParseUriToAddressAndPort( "rtsp://10.1.2.3:8554/stream", 554, out address, out port );
			Assert.Equal( ( "10.1.2.3", 8554 ), ( address, port ) );
			NetworkHelper.ParseUriToAddressAndPort( "http://cam.local/", 8080, out address, out port );
			Assert.Equal( ( "cam.local", 8080 ), ( address, port ) );
			NetworkHelper.ParseUriToAddressAndPort( "10.1.2.3:8000", 80, out address, out port );
			Assert.Equal( ( "10.1.2.3", 8000 ), ( address, port ) );
			NetworkHelper.ParseUriToAddressAndPort( "cam.local:9000", 80, out address, out port );
			Assert.Equal( ( "cam.local", 9000 ), ( address, port ) );
			NetworkHelper.ParseUriToAddressAndPort( "cam-host", 80, out address, out port );
			Assert.Equal( ( "cam-host", 80 ), ( address, port ) );
		}

		[Fact]
		public void ScanRangeListsHostAddressesOnly()
		{
			var scan = new CameraScanParams();
			// The range crosses a subnet boundary; the expected list skips .255 and .0.
			scan.SetAddressesFromRange( IPAddress.Parse( "192.168.1.253" ), IPAddress.Parse( "192.168.2.2" ) );

			Assert.Equal( new List<string> { "192.168.1.253", "192.168.1.254", "192.168.2.1", "192.168.2.2" }, scan.Addresses );
			Assert.False( scan.UseDiscover );
			Assert.Equal( new List<string> { "0.0.1.1" }, CameraScanParams.AddressRangeToAddressList( IPAddress.Parse( "0.0.1.1" ), IPAddress.Parse( "0.0.1.1" ) ) );
			// A start above the end gives an empty list rather than an error.
			Assert.Empty( CameraScanParams.AddressRangeToAddressList( IPAddress.Parse( "10.0.0.9" ), IPAddress.Parse( "10.0.0.1" ) ) );
			Assert.Throws<ArgumentOutOfRangeException>( () => CameraScanParams.AddressRangeToAddressList( IPAddress.IPv6Loopback, IPAddress.Loopback ) );
		}
	}
}
