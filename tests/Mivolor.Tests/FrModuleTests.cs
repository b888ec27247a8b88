/*
 * Runs the face recognition TCP wrappers against FRModuleStub. The fixture starts the module once
 * per test class and points the static FRCameraModule.TcpPort at it. Each test initializes the
 * factory and frees it in finally, so the next test starts uninitialized. The tests cover
 * initialization state, face detection on drawn frames, descriptor matching, and how errors from
 * the module or a closed port reach the caller.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Mivolor.Stubs.Modules;
using Mivolor.VMS;
using Mivolor.VMS.FR.TCPMessaging;
using Xunit;

namespace Mivolor.Tests
{
	/// <summary>
	/// The FR module stand-in for one test class, on a free port that FRCameraModule.TcpPort (the
	/// setting the wrappers read) points at.
	/// </summary>
	public sealed class FrModuleFixture : IDisposable
	{
		/// <summary>
		/// Captured when the fixture is created, so Dispose can put back whatever port was set
		/// before this class ran.
		/// </summary>
		private readonly Int32 _oldPort = FRCameraModule.TcpPort;

		public readonly FRModuleStub Module = new FRModuleStub();

		public FrModuleFixture()
		{
			// Module.Port is read after Start, so TcpPort gets whatever port the module actually
			// bound.
			Module.Start(0);
			FRCameraModule.TcpPort = Module.Port;
		}

		public void Dispose()
		{
			FRCameraModule.TcpPort = _oldPort;
			Module.Dispose();
		}
	}

	/// <summary>
	/// The named collection keeps this class from running alongside other classes in the same
	/// collection, which would share the static TcpPort.
	/// </summary>
	[Collection("FR module")]
	public class FrModuleTests : IClassFixture<FrModuleFixture>
	{
		private readonly FrModuleFixture _fixture;
		private readonly TcpFactoryWrapper _factory = new TcpFactoryWrapper();

		public FrModuleTests(FrModuleFixture fixture)
		{
			_fixture = fixture;
		}

		[Fact]
		public void InitializeThenStateVersionAndChannels()
		{
			Assert.False(_factory.GetIsInitialized());
			Assert.Equal(0, _factory.GetChannelCount());

			_factory.Initialize(FirebirdConfig.Main, new Version(2, 5, 9, 105), "faces.fdb", 300, false);
			try
			{
				Assert.True(_factory.GetIsInitialized());
				Assert.Equal(300, _factory.GetChannelCount());
				Assert.Equal(_fixture.Module.Version, _factory.GetVersion());
			}
			finally
			{
				// Freeing in finally leaves the shared module uninitialized even when an assertion
				// fails, and the error test below relies on that.
				_factory.Free();
			}

			Assert.False(_factory.GetIsInitialized());
		}

		[Fact]
		public void DetectorFindsTheFacesOfAFrame()
		{
			_factory.Initialize(FirebirdConfig.Main, new Version(2, 5, 9, 105), "faces.fdb", 1, false);
			try
			{
				using (var detector = new TcpDetectorWrapper(Guid.NewGuid(), new FRCameraModule(), _factory.GetVersion(), _factory.Port))
				{
					// A 200x100 frame with two black rectangles; the expected faces keep Y and
					// height but halve X and width: 20→10, 40→20, 150→75, 20→10.
					var frame = TestFrames.Make(200, 100, new Rectangle(20, 10, 40, 50), new Rectangle(150, 60, 20, 20));
					detector.ProcessImage(frame.Data, frame.Size, frame.PixelFormat, frame.Time);
					var faces = detector.GetResult().DetectResult;

					Assert.Equal(new[] { new RectangleF(10, 10, 20, 50), new RectangleF(75, 60, 10, 20) }, faces);
				}
			}
			finally
			{
				_factory.Free();
			}
		}

		[Fact]
		public void FindFacesThenMatchTheirDescriptors()
		{
			_factory.Initialize(FirebirdConfig.Main, new Version(2, 5, 9, 105), "faces.fdb", 1, false);
			try
			{
				// A solid face and a hollow one; the solid one again, larger, in another photo.
				var photo = TestFrames.Png(100, 100, g =>
				{
					g.FillRectangle(Brushes.Black, 10, 10, 20, 20);
					g.DrawRectangle(new Pen(Color.Black, 4), 50, 50, 40, 40);
				});
				// Only the first face of each photo is used: the solid 20x20 square at (10,10)
				// here, and the 60x60 square of the other photo, which match with a score of 1.
				var faces = _factory.FindFaces(photo, FRMatcherAlgorithm.Alg2);
				var other = _factory.FindFaces(TestFrames.Png(100, 100, g => g.FillRectangle(Brushes.Black, 30, 30, 60, 60)), FRMatcherAlgorithm.Alg2);

				Assert.Equal(new RectangleF(10, 10, 20, 20), faces[0].FaceRect);

				using (var matcher = new TcpMatcherWrapper(_factory.Port, FRMatcherAlgorithm.Alg2))
				{
					Assert.Equal(1f, matcher.Match(faces[0].DescriptorData, other[0].DescriptorData));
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
			using (var detector = new TcpDetectorWrapper(Guid.NewGuid(), new FRCameraModule(), _factory.GetVersion(), _factory.Port))
			{
				var frame = TestFrames.Make(10, 10);
				// No Initialize has run, because every test frees the factory, so the module's
				// error reply surfaces as an ApplicationException.
				var error = Assert.Throws<ApplicationException>(() => detector.ProcessImage(frame.Data, frame.Size, frame.PixelFormat, frame.Time));
				Assert.Contains("not initialized", error.Message);
			}

			// The module is not listening.
			FRCameraModule.TcpPort = TestFrames.FreePort();
			try
			{
				// The factory connects when the call is made, so after the port change even
				// GetIsInitialized throws; the matcher constructor succeeds and only Match fails.
				Assert.Throws<SocketException>(() => _factory.GetIsInitialized());
				using (var matcher = new TcpMatcherWrapper(_factory.Port, FRMatcherAlgorithm.Alg2))
					Assert.Throws<SocketException>(() => matcher.Match(new Byte[64], new Byte[64]));
			}
			finally
			{
				// Restoring the module's port lets later tests in the class reach it again.
				FRCameraModule.TcpPort = _fixture.Module.Port;
			}
		}
	}

	/// <summary>
	/// Frames and photos for the module tests: white, with black rectangles.
	/// </summary>
	internal static class TestFrames
	{
		public static BitmapInfo Make(Int32 width, Int32 height, params Rectangle[] dark)
		{
			using (var bitmap = Draw(width, height, g => Array.ForEach(dark, rect => g.FillRectangle(Brushes.Black, rect))))
				return BitmapInfo.FromBitmap(bitmap);
		}

		public static Byte[] Png(Int32 width, Int32 height, Action<Graphics> draw)
		{
			using (var bitmap = Draw(width, height, draw))
			using (var stream = new MemoryStream())
			{
				bitmap.Save(stream, ImageFormat.Png);
				return stream.ToArray();
			}
		}

		private static Bitmap Draw(Int32 width, Int32 height, Action<Graphics> draw)
		{
			// A 24-bit RGB bitmap cleared to white; the caller owns it and must dispose it.
			var bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
			using (var graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(Color.White);
				draw(graphics);
			}

			return bitmap;
		}

		/// <summary>
		/// A port on 127.0.0.1 that nothing listens on.
		/// </summary>
		public static Int32 FreePort()
		{
			// Binding port 0 makes the system assign an unused port, and stopping the listener at
			// once leaves nothing listening there.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}
	}
}
