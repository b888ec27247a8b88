using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Mivolor.Stubs.Modules;
using Mivolor.VMS;
using Mivolor.VMS.LPR.TCPMessaging;
using Xunit;
using FR = Mivolor.VMS.FR.TCPMessaging;
using NN = Mivolor.VMS.NeuralNetworks.TCPMessaging;

namespace Mivolor.Tests
{
	/// <summary>
	/// The LPR module stand-in for one test class, on a free port that LPRCameraModule.TcpPort
	/// (the setting the wrappers read) points at.
	/// </summary>
	public sealed class LprModuleFixture : IDisposable
	{
		private readonly Int32 _oldPort = LPRCameraModule.TcpPort;

		public readonly LPRModuleStub Module = new LPRModuleStub();

		public LprModuleFixture()
		{
			Module.Start(0);
			LPRCameraModule.TcpPort = Module.Port;
		}

		public void Dispose()
		{
			LPRCameraModule.TcpPort = _oldPort;
			Module.Dispose();
		}
	}

	[Collection("LPR module")]
	public class LprModuleTests : IClassFixture<LprModuleFixture>
	{
		private readonly LprModuleFixture _fixture;
		private readonly TcpFactoryWrapper _factory = new TcpFactoryWrapper();

		public LprModuleTests(LprModuleFixture fixture)
		{
			_fixture = fixture;
		}

		[Fact]
		public void InitializeThenStateVersionAndChannels()
		{
			Assert.False(_factory.GetIsInitialized());
			Assert.Equal(0, _factory.GetChannelCount());

			_factory.Initialize(new Version(2, 5, 9, 105), 4, false);
			try
			{
				Assert.True(_factory.GetIsInitialized());
				Assert.Equal(4, _factory.GetChannelCount());
				Assert.Equal(_fixture.Module.Version, _factory.GetVersion());
			}
			finally
			{
				_factory.Free();
			}

			Assert.False(_factory.GetIsInitialized());
		}

		[Fact]
		public void DetectorReadsThePlatesOfAFrame()
		{
			_factory.Initialize(new Version(2, 5, 9, 105), 1, false);
			try
			{
				var frame = TestFrames.Make(200, 100, new Rectangle(100, 50, 40, 12));
				using (var detector = new TcpDetectorWrapper(new LPRCameraModule(), _factory.GetVersion(), _factory.Port))
				{
					detector.ProcessImage(frame.Data, frame.Size, frame.PixelFormat);
					var plate = Assert.Single(detector.GetResult());

					Assert.Equal("40x12", plate.Plate);
					Assert.Equal(new RectangleF(50, 50, 20, 12), plate.Zone);
				}

				// Analysing on motion, with the last motion long ago: the frame is not sent.
				using (var detector = new TcpDetectorWrapper(new LPRCameraModule { AnalyzeOnMotion = true }, _factory.GetVersion(), _factory.Port))
				{
					detector.ProcessImage(frame.Data, frame.Size, frame.PixelFormat, DateTime.Now, DateTime.Now.AddHours(-1));
					Assert.Empty(detector.GetResult());
				}
			}
			finally
			{
				_factory.Free();
			}
		}

		[Fact]
		public void ErrorsReachTheCaller()
		{
			// The module's Error reply: no detector before Initialize.
			using (var detector = new TcpDetectorWrapper(new LPRCameraModule(), _factory.GetVersion(), _factory.Port))
			{
				var frame = TestFrames.Make(10, 10);
				var error = Assert.Throws<ApplicationException>(() => detector.ProcessImage(frame.Data, frame.Size, frame.PixelFormat));
				Assert.Contains("not initialized", error.Message);
			}

			// The module is not listening.
			LPRCameraModule.TcpPort = TestFrames.FreePort();
			try
			{
				Assert.Throws<SocketException>(() => _factory.GetVersion());
			}
			finally
			{
				LPRCameraModule.TcpPort = _fixture.Module.Port;
			}
		}

		[Fact]
		public void AHeaderThatArrivesInPartsIsRead()
		{
			// The LPR, FR and NN readers alike: the peer's header comes in two TCP segments.
			Assert.Equal(new byte[] { 7 }, ReadSplit(s => TcpHelper.SendMessage(s, TcpMessageType.OK, new byte[] { 7 }), s => TcpHelper.ReadMessage(s).Body));
			Assert.Equal(new byte[] { 8 }, ReadSplit(s => FR.TcpHelper.SendMessage(s, FR.TcpMessageType.OK, new byte[] { 8 }), s => FR.TcpHelper.ReadMessage(s).Body));
			Assert.Equal(new byte[] { 9 }, ReadSplit(s => NN.TcpHelper.SendMessage(s, NN.TcpMessageType.OK, new byte[] { 9 }), s => NN.TcpHelper.ReadMessage(s).Body));
		}

		/// <summary>
		/// Frames a message with the helper's own send, then sends it again in two parts, the first
		/// three bytes of the header and, once the reader has taken those, the rest.
		/// </summary>
		private static byte[] ReadSplit(Action<Socket> send, Func<Socket, byte[]> read)
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			try
			{
				using (var reader = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
				{
					reader.ReceiveTimeout = 5000;
					reader.Connect((IPEndPoint)listener.LocalEndpoint);
					using (var writer = listener.AcceptSocket())
					{
						send(writer);
						Thread.Sleep(100);
						var framed = new byte[reader.Available];
						reader.Receive(framed);

						writer.Send(framed, 0, 3, SocketFlags.None);
						Thread.Sleep(100);
						var result = Task.Run(() => read(reader));
						Thread.Sleep(100);
						writer.Send(framed, 3, framed.Length - 3, SocketFlags.None);
						return result.Result;
					}
				}
			}
			finally
			{
				listener.Stop();
			}
		}
	}
}
