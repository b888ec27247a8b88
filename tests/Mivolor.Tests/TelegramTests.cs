/*
 * Drives TelegramAPI against a local relay stub, which is started on a free port for each test and
 * disposed after it. The message test writes the stub's address into the flags file of an isolated
 * library copy. It registers a session, sends one text with a byte payload, unregisters, and then
 * expects a second send to be refused. The stub must have received exactly one message, matching
 * in session ID, text and bytes.
 */
using System;
using Mivolor.VMS;
using ServerStubs;
using Xunit;

namespace Mivolor.Tests
{
	public class TelegramTests : IDisposable
	{
		private readonly TelegramRelayStub _relay = new TelegramRelayStub( StubHttpServer.FindFreePort() );

		public TelegramTests()
		{
			_relay.Start();
		}

		public void Dispose()
		{
			_relay.Dispose();
		}

		/// <summary>
		/// The relay's address comes from config/Mivolor.flags, read once per AppDomain, so the
		/// library runs over a private copy (see IsolatedLibrary).
		/// </summary>
		[Fact]
		public void MessagesGoToRegisteredSessionOnly()
		{
			using( var lib = new IsolatedLibrary() )
			{
				lib.Write( "config/Mivolor.flags", "+TelegramRelayAddress=http://127.0.0.1:" + _relay.Port );

				var results = lib.Run( () => {
					var sessionId = Guid.NewGuid();
					var hostId = Guid.NewGuid();
					TelegramAPI.RegisterSession( sessionId, "-100123", hostId );
					// The quotes and backslash in the text check that they reach the relay
					// unchanged.
					TelegramAPI.SendMessage( sessionId, hostId, "Camera \"Gate\" C:\\video", new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 0x00, 0x10, 0xFF, 0xD9 } );
					TelegramAPI.UnRegisterSession( sessionId, hostId );
					// The "N" format (32 hex digits, no hyphens) is what the stub's recorded
					// SessionID is compared against.
					try { TelegramAPI.SendMessage( sessionId, hostId, "after removal" ); return new[] { sessionId.ToString( "N" ), "sent" }; }
					catch( ApplicationException ) { return new[] { sessionId.ToString( "N" ), "refused" }; }
				} );

				var message = Assert.Single( _relay.Messages );
				Assert.Equal( new[] { message.SessionID, "refused" }, results );
				Assert.Equal( "Camera \"Gate\" C:\\video", message.Text );
				Assert.Equal( new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 0x00, 0x10, 0xFF, 0xD9 }, message.Image );
			}
		}

		[Fact]
		public void MalformedGroupIdIsRefusedBeforeAnyRequest()
		{
			// This runs in the test domain with no relay address configured.
			Assert.Throws<InvalidOperationException>( () => TelegramAPI.RegisterSession( Guid.NewGuid(), "abc", Guid.NewGuid() ) );
		}
	}
}
