/*
 * Runs a TCP detector client against a module server that is started once for the whole test class
 * on the fixed port NNConstants.TcpPort. The tests check that a frame's detections come back to
 * the client, and that both an error reply from the module and a refused connection reach the
 * caller as exceptions. The fixture owns the server's lifetime, from its constructor to Dispose.
 * Test classes put in the same "NN module" collection do not run in parallel with this one.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net.Sockets;
using Mivolor.Stubs.Modules;
using Mivolor.VMS;
using Mivolor.VMS.NeuralNetworks.TCPMessaging;
using Xunit;

namespace Mivolor.Tests
{
	/// <summary>
	/// The NN module stand-in for one test class, on NNConstants.TcpPort (a constant, so only this
	/// collection uses it).
	/// </summary>
	public sealed class NnModuleFixture : IDisposable
	{
		public readonly NNModuleStub Module = new NNModuleStub();

		public NnModuleFixture()
		{
			// The server is started in the constructor, so it is listening before any test of the
			// class connects; xUnit disposes the fixture after the class's last test.
			Module.Start(NNConstants.TcpPort);
		}

		public void Dispose()
		{
			Module.Dispose();
		}
	}

	[Collection("NN module")]
	public class NnModuleTests : IClassFixture<NnModuleFixture>
	{
		private static NNDetectorParams CarDetector()
		{
			return new NNDetectorParams { CameraID = Guid.NewGuid(), Thresholds = { new NNDetectionThreshold(NNObjectType.Car, 0.5f) } };
		}

		[Fact]
		public void DetectorFindsTheObjectsOfAFrame()
		{
			using (var detector = new TcpDetectorWrapper(CarDetector(), NNConstants.TcpPort))
			{
				var frame = TestFrames.Make(200, 100, new Rectangle(50, 20, 100, 40));
				detector.ProcessImage(frame.Data, frame.Size, frame.PixelFormat, frame.Time);
				// Assert.Single fails unless exactly one blob comes back, and it returns that blob
				// for the checks below.
				var car = Assert.Single(detector.GetResult().Blobs);

				Assert.Equal(NNObjectType.Car, car.Type);
				// The frame is 200×100 with the box drawn at (50, 20, 100, 40). The expected box
				// has x and width halved (50→25, 100→50), while y and height stay 20 and 40.
				Assert.Equal(new RectangleF(25, 20, 50, 40), car.Rect);
			}
		}

		[Fact]
		public void ErrorsReachTheCaller()
		{
			// The module's Error reply: a frame it cannot read.
			using (var detector = new TcpDetectorWrapper(CarDetector(), NNConstants.TcpPort))
			{
				// The buffer is exactly 10×10×2 = 200 bytes for the 16-bit format, so the size
				// matches and only the pixel format is what the module refuses.
				detector.ProcessImage(new Byte[200], new Size(10, 10), PixelFormat.Format16bppRgb565, DateTime.Now);
				// The module's Error reply shows up when the result is read, not when the frame is
				// sent.
				Assert.Throws<ApplicationException>(() => detector.GetResult());
			}

			// The module is not listening.
			using (var detector = new TcpDetectorWrapper(CarDetector(), TestFrames.FreePort()))
				Assert.Throws<SocketException>(() => detector.ProcessImage(new Byte[300], new Size(10, 10), PixelFormat.Format24bppRgb, DateTime.Now));
		}
	}
}
