using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Mivolor.VMS.NeuralNetworks.TCPMessaging
{
	public class TcpDetectorWrapper : INNInternalDetector, IDisposable
	{
		private const int TIMEOUT_MS = 10000;
		private const int KEEP_ALIVE_MS = 1000;
		private const int SLEEP_TIME_MS = 10;

		private NNDetectorParams _detectorParams;
		private int _port;
		private Socket _socket;
		private DateTime _lastSendTime;

		public Int32 Channel { get { return -1; } }

		public TcpDetectorWrapper(NNDetectorParams detectorParams, Int32 port)
		{
			if (detectorParams == null)
				throw new ArgumentNullException();

			_detectorParams = detectorParams;
			_port = port;
		}

		public void ProcessImage(Byte[] bitmapData, Size bitmapSize, PixelFormat pixelFormat, DateTime bitmapTime)
		{
			ConnectDelayed();

			var bitmapInfo = new BitmapInfo(bitmapData, bitmapSize, pixelFormat, bitmapTime);
			TcpHelper.SendProcessImageMessage(_socket, bitmapInfo);
			_lastSendTime = DateTime.Now;
		}

		public NNDetectorResult GetResult()
		{
			var timeStart = DateTime.Now;
			// Polls for up to TIMEOUT_MS (10 s) from entry. If nothing usable arrives in that
			// time, a TimeoutException is thrown.
			while (!Kernel.ElapcedOrNotSetMs(timeStart, TIMEOUT_MS))
			{
				// When no bytes are waiting, it sleeps 10 ms so the loop does not spin, yet it
				// still starts reading soon after data arrives.
				if (_socket.Available == 0)
				{
					Thread.Sleep(SLEEP_TIME_MS);

					//------

					continue;
				}

				var message = TcpHelper.ReadMessage(_socket);
				// A ResultReady message with an empty body, or a message of any other type, is
				// skipped and polling continues.
				if (message.Type == TcpMessageType.ResultReady && message.Body.Length != 0)
				{
					var obj = (NNDetectorResult)Kernel.DeserializeObject(message.Body);

					//------

					return obj;
				}
				else if (message.Type == TcpMessageType.Error)
				{
					// The error body is read as UTF-8 text, which matches how
					// TcpHelper.SendErrorMessage encodes it.
					var errorMessage = Encoding.UTF8.GetString(message.Body);

					//------

					throw new ApplicationException("Receive error: " + errorMessage);
				}
				else if (message.Type == TcpMessageType.Bye)
				{
					// A Bye from the peer ends the wait at once instead of waiting out the
					// timeout.
					throw new ApplicationException("Connection was closed.");
				}
			}

			//------

			throw new TimeoutException();
		}

		public void Dispose()
		{
			if (_socket != null)
			{
				try
				{
					if (_socket.Connected)
					{
						// Sends a Bye with a 64-byte zero-filled body before disconnecting. Any
						// failure here is swallowed, so the socket is still disposed below.
						TcpHelper.SendMessage(_socket, TcpMessageType.Bye, new Byte[64]);
						_socket.Disconnect(false);
					}
				}
				catch
				{
				}

				Kernel.DisposeObjectSafe(ref _socket);
			}
		}

		private void ConnectDelayed()
		{
			if (_socket == null)
			{
				try
				{
					// Only IPv4 loopback is used, so the detector process must run on the same
					// machine.
					_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
					_socket.Connect(System.Net.IPAddress.Parse("127.0.0.1"), _port);

					// The parameters go out as the body of one CreateDetector message. No reply is
					// awaited before the first frame is sent.
					TcpHelper.SendMessage(_socket, TcpMessageType.CreateDetector, Kernel.SerializeObject(_detectorParams));
				}
				catch
				{
					// Any failure while setting up releases the socket and then rethrows the
					// exception.
					Dispose();

					throw;
				}
			}
		}
	}
}
