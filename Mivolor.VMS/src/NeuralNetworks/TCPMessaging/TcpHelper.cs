/*
 * Frames messages for a TCP protocol and reads them back. Each message is a 10-byte header
 * followed by the body. The header holds four fixed marker bytes, a protocol version byte, a
 * message-type byte and a big-endian 32-bit body length. ReadMessage checks the header and then
 * reads exactly that many body bytes through ReadBytes. SendMessage writes a single body, while
 * SendProcessImageMessage writes a frame body field by field without building it in one buffer.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace Mivolor.VMS.NeuralNetworks.TCPMessaging
{
	public static class TcpHelper
	{
		private static readonly byte[] HEADER_STARTER = new byte[] { 82, 83, 83, 67 }; // RSSC
		private const int HEADER_LENGTH = 10;
		private const int PROTOCOL_VERSION = 1;
		/// <summary>
		/// Limits how long one ReadBytes call may keep receiving. The limit is only checked after
		/// each Receive returns.
		/// </summary>
		private const int TIMEOUT_MS = 10000;

		//------

		public static Byte[] ReadBytes(Socket socket, Int32 bodyLength)
		{
			if (socket == null)
				throw new ArgumentNullException();

			var timeStart = DateTime.Now;

			// A bodyLength of 0 returns an empty array without any Receive call. A negative length
			// throws when the array is allocated.
			var bytes = new Byte[bodyLength];

			var readedBytes = 0;
			while (readedBytes < bodyLength)
			{
				// Receive may return fewer bytes than requested, so the offset advances until the
				// buffer is full.
				var readedBytes2 = socket.Receive(bytes, readedBytes, bodyLength - readedBytes, SocketFlags.None);
				// A blocking Receive that returns zero bytes means the peer closed the connection.
				if (readedBytes2 == 0)
					throw new ApplicationException("Connection was closed.");

				readedBytes += readedBytes2;

				// Because the timeout is checked only between receives, it cannot cut short a
				// Receive that is blocking.
				if (Kernel.ElapcedOrNotSetMs(timeStart, TIMEOUT_MS))
					throw new TimeoutException();
			}

			return bytes;
		}
		
		public static TcpMessage ReadMessage(Socket socket)
		{
			if (socket == null)
				throw new ArgumentNullException();

			// Прочитаем заголовок сообщения

			var headerBytes = new Byte[HEADER_LENGTH];
			// A single Receive may return only part of the header. The rest is read with ReadBytes
			// and placed after it; for example, 4 bytes received leaves 6 more for positions 4 to
			// 9.
			var readedBytes1 = socket.Receive(headerBytes);
			if (readedBytes1 == 0)
				throw new ApplicationException("Connection was closed.");

			if (readedBytes1 < HEADER_LENGTH)
				Array.Copy(ReadBytes(socket, HEADER_LENGTH - readedBytes1), 0, headerBytes, readedBytes1, HEADER_LENGTH - readedBytes1);

			// Проверим заголовок сообщения

			if (headerBytes[0] != HEADER_STARTER[0] ||
				headerBytes[1] != HEADER_STARTER[1] ||
				headerBytes[2] != HEADER_STARTER[2] ||
				headerBytes[3] != HEADER_STARTER[3])
			{
				throw new ApplicationException("Invalid header.");
			}

			// The version byte must equal PROTOCOL_VERSION (1) exactly.
			if (headerBytes[4] != PROTOCOL_VERSION)
				throw new ApplicationException("Unsupported protocol version: " + headerBytes[4].ToString());

			// Получим тип сообщения и его длину

			var messageType = (TcpMessageType)headerBytes[5];
			// The length is decoded big-endian; for example, bytes 0, 0, 1, 2 give 258. A first
			// byte of 128 or more gives a negative length, which makes ReadBytes fail.
			var messageLength =
				(headerBytes[6] << 24) |
				(headerBytes[7] << 16) |
				(headerBytes[8] << 8) |
				 headerBytes[9];

			// Прочитаем остальную часть сообщения

			var body = ReadBytes(socket, messageLength);

			// Сформируем объект сообщения

			var message = new TcpMessage
			{
				Type = messageType,
				Body = body,
			};

			//------

			return message;
		}
		
		public static void SendErrorMessage(Socket socket, String message)
		{
			if (socket == null || message == null)
				throw new ArgumentNullException();

			// The error text is sent as UTF-8 bytes in an Error message.
			SendMessage(socket, TcpMessageType.Error, Encoding.UTF8.GetBytes(message));
		}

		public static void SendMessage(Socket socket, TcpMessageType messageType, Byte[] body = null)
		{
			if (socket == null)
				throw new ArgumentNullException();

			// A null body is sent as a header with zero length and nothing after it.
			if (body == null)
				body = new Byte[0];

			var messageBytes = new Byte[HEADER_LENGTH];
			messageBytes[0] = HEADER_STARTER[0];
			messageBytes[1] = HEADER_STARTER[1];
			messageBytes[2] = HEADER_STARTER[2];
			messageBytes[3] = HEADER_STARTER[3];
			messageBytes[4] = PROTOCOL_VERSION;
			messageBytes[5] = (Byte)messageType;
			// The length is written big-endian to mirror ReadMessage; for example, a 258-byte body
			// gives 0, 0, 1, 2.
			messageBytes[6] = (Byte)((body.Length & 0xff000000) >> 24);
			messageBytes[7] = (Byte)((body.Length & 0x00ff0000) >> 16);
			messageBytes[8] = (Byte)((body.Length & 0x0000ff00) >> 8);
			messageBytes[9] = (Byte)( body.Length & 0x000000ff);

			// The header and the body go out as two separate Send calls. ReadMessage reassembles
			// them on the receiving side.
			socket.Send(messageBytes, 0, messageBytes.Length, SocketFlags.None);

			if (body.Length != 0)
				socket.Send(body, 0, body.Length, SocketFlags.None);
		}

		public static void SendProcessImageMessage(Socket socket, BitmapInfo bitmapInfo)
		{
			if (socket == null || bitmapInfo == null)
				throw new ArgumentNullException();

			var messageBytes = new Byte[HEADER_LENGTH];
			messageBytes[0] = HEADER_STARTER[0];
			messageBytes[1] = HEADER_STARTER[1];
			messageBytes[2] = HEADER_STARTER[2];
			messageBytes[3] = HEADER_STARTER[3];
			messageBytes[4] = PROTOCOL_VERSION;
			messageBytes[5] = (Byte)TcpMessageType.ProcessImage;

			// The body holds, in order: data length, pixel data, width, height, pixel format and
			// the frame time in ticks. BitConverter writes these numbers in machine byte order,
			// unlike the big-endian header length.
			var dataLengthBytes = BitConverter.GetBytes(bitmapInfo.Data.Length);
			var bitmapWidth = BitConverter.GetBytes(bitmapInfo.Size.Width);
			var bitmapHeight = BitConverter.GetBytes(bitmapInfo.Size.Height);
			var bitmapPixelFormat = BitConverter.GetBytes((Int32)bitmapInfo.PixelFormat);
			var bitmapTime = BitConverter.GetBytes(bitmapInfo.Time.Ticks);

			// The length counts every body field: 4 + data + 4 + 4 + 4 + 8. For example, 1000 data
			// bytes give 1024.
			var length = dataLengthBytes.Length + bitmapInfo.Data.Length + bitmapWidth.Length + bitmapHeight.Length + bitmapPixelFormat.Length + bitmapTime.Length;

			messageBytes[6] = (Byte)((length & 0xff000000) >> 24);
			messageBytes[7] = (Byte)((length & 0x00ff0000) >> 16);
			messageBytes[8] = (Byte)((length & 0x0000ff00) >> 8);
			messageBytes[9] = (Byte)( length & 0x000000ff);

			// The header and the six body parts are written with separate Send calls, in the same
			// order as they are counted above.
			socket.Send(messageBytes, 0, messageBytes.Length, SocketFlags.None);

			//------

			socket.Send(dataLengthBytes, 0, dataLengthBytes.Length, SocketFlags.None);
			socket.Send(bitmapInfo.Data, 0, bitmapInfo.Data.Length, SocketFlags.None);
			socket.Send(bitmapWidth, 0, bitmapWidth.Length, SocketFlags.None);
			socket.Send(bitmapHeight, 0, bitmapHeight.Length, SocketFlags.None);
			socket.Send(bitmapPixelFormat, 0, bitmapPixelFormat.Length, SocketFlags.None);
			socket.Send(bitmapTime, 0, bitmapTime.Length, SocketFlags.None);
		}
	}
}
