/*
 * Feeds camera frames to a detector over a socket and reads back its results. The first
 * ProcessImage call opens the socket and sends a CreateDetector request for this camera and module
 * before the frame; later calls reuse that socket. GetResult reads from the socket that
 * ProcessImage opened. Dispose releases the connection.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net.Sockets;

namespace Mivolor.VMS.FR.TCPMessaging
{
	public class TcpDetectorWrapper : IFRInternalDetector, IDisposable
	{
		private Guid _cameraId;
		private FRCameraModule _module;
		private Version _frVersion;
		private Int32 _port;
		private Socket _socket;
		private DateTime _lastSendTime;

		public Int32 Channel { get { return -1; } }
		public Guid CameraID { get { return _cameraId; } }

		public TcpDetectorWrapper(Guid cameraId, FRCameraModule module, Version frVersion, Int32 port)
		{
			if (module == null)
				throw new ArgumentNullException();

			_cameraId = cameraId;
			_module = module;
			_frVersion = frVersion;
			_port = port;
		}

		public void ProcessImage(Byte[] bitmapData, Size bitmapSize, PixelFormat pixelFormat, DateTime bitmapTime)
		{
			ConnectDelayed();

			var bitmapInfo = new BitmapInfo(bitmapData, bitmapSize, pixelFormat, bitmapTime);
			TcpHelper.SendProcessImageMessage(_socket, bitmapInfo);
			_lastSendTime = DateTime.Now;
		}

		public FRDetectorResult GetResult()
		{
			// A null reply is replaced by a fresh default FRDetectorResult, so callers get an
			// object rather than null.
			var result = (FRDetectorResult)TcpHelper.ReadResult(_socket) ?? new FRDetectorResult();

			//------

			return result;
		}

		public void Dispose()
		{
			TcpHelper.Disconnect(ref _socket);
		}

		/// <summary>
		/// Connects only while no socket is held, so the detector is created once per connection
		/// rather than once per frame.
		/// </summary>
		private void ConnectDelayed()
		{
			if (_socket == null)
			{
				try
				{
					_socket = TcpHelper.Connect(_port);

					var cmParams = new TcpCreateDetectorParams(_cameraId, _module);
					// hack is true when OldVersionSupportHelper.IsFRTcpEmptyBodyFixApplied returns
					// false for the configured FR version, and it is passed along with the
					// CreateDetector request.
					var hack = !OldVersionSupportHelper.IsFRTcpEmptyBodyFixApplied(_frVersion);
					TcpHelper.PerformRequest(_socket, TcpMessageType.CreateDetector, cmParams, hack);
				}
				catch
				{
					// Any failure while connecting or creating the detector releases the
					// half-set-up connection and then rethrows the exception to the caller.
					Dispose();

					throw;
				}
			}
		}
	}
}
