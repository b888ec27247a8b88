using System;
using Mivolor.VMS;
using ServerStubs;
using Xunit;

namespace Mivolor.Tests
{
	public class TelegramTests : IDisposable
	{
		private readonly TelegramRelayStub _relay = new TelegramRelayStub( StubHttpServer.FindFreePort() );
		private readonly string _relayAddress = GlobalAppFlags.TelegramRelayAddress;

		public TelegramTests()
		{
			_relay.Start();
			GlobalAppFlags.TelegramRelayAddress = "http://127.0.0.1:" + _relay.Port;
		}

		public void Dispose()
		{
			GlobalAppFlags.TelegramRelayAddress = _relayAddress;
			_relay.Dispose();
		}

		[Fact]
		public void MessagesGoToRegisteredSessionOnly()
		{
			var sessionId = Guid.NewGuid();
			var hostId = Guid.NewGuid();
			var jpeg = new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 0x00, 0x10, 0xFF, 0xD9 };

			TelegramAPI.RegisterSession( sessionId, "-100123", hostId );
			TelegramAPI.SendMessage( sessionId, hostId, "Camera \"Gate\" C:\\video", jpeg );
			TelegramAPI.UnRegisterSession( sessionId, hostId );

			var message = Assert.Single( _relay.Messages );
			Assert.Equal( sessionId.ToString( "N" ), message.SessionID );
			Assert.Equal( "Camera \"Gate\" C:\\video", message.Text );
			Assert.Equal( jpeg, message.Image );
			Assert.Throws<ApplicationException>( () => TelegramAPI.SendMessage( sessionId, hostId, "after removal" ) );
		}

		[Fact]
		public void MalformedGroupIdIsRefusedBeforeAnyRequest()
		{
			Assert.Throws<InvalidOperationException>( () => TelegramAPI.RegisterSession( Guid.NewGuid(), "abc", Guid.NewGuid() ) );
		}
	}
}
