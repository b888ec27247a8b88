/*
 * Frames messages for a length-prefixed TCP protocol on the loopback interface and runs
 * request/response exchanges over it. Each frame is a 10-byte header followed by the body: four
 * magic bytes, a version byte, a type byte and a big-endian 32-bit body length. Senders use
 * SendMessage or SendProcessImageMessage; ReadResult polls for a reply, ReadMessage decodes one
 * frame, and ReadBytes completes partial reads. ReadResult can also return at once when nothing is
 * buffered, and the image frame carries a last-motion time after the capture time. PerformRequest
 * works on an existing socket, while PerformRequestDisconnected surrounds the exchange with
 * Connect and Disconnect.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Mivolor.VMS.LPR.TCPMessaging
{
    public static class TcpHelper
    {
        #region Constants

        /// <summary>
        /// Four magic bytes, one version byte, one type byte and four length bytes.
        /// </summary>
        private const int HEADER_LENGTH = 10;

        /// <summary>
        /// Written into header byte 4 on send; ReadMessage rejects any other value there.
        /// </summary>
        private const int PROTOCOL_VERSION = 1;

        /// <summary>
        /// Ten seconds, bounding both the reply poll in ReadResult and the body read in ReadBytes.
        /// </summary>
        private const int TIMEOUT_MS = 10000;

        /// <summary>
        /// Sleep between checks of socket.Available while no reply is buffered.
        /// </summary>
        private const int SLEEP_TIME_MS = 10;

        #endregion

        #region Static members

        /// <summary>
        /// Every header starts with these four bytes; ReadMessage throws on any mismatch.
        /// </summary>
        private static readonly byte[] HEADER_STARTER = new byte[] { (byte)'R', (byte)'S', (byte)'S', (byte)'C' };

        #endregion

        /// <summary>
        /// Sends a message and waits for a response.
        /// </summary>
        public static object PerformRequest(Socket socket,
                                            TcpMessageType messageType,
                                            object messageParams = null,
                                            bool noWaitResponse = false)
        {
            if (socket == null)
            {
                throw new ArgumentNullException();
            }

            // Send the message.
            byte[] body = (messageParams != null)
                              ? Kernel.SerializeObject(messageParams)
                              : new byte[0];
            // With null params only the 10-byte header goes out, since SendMessage skips empty
            // bodies.
            SendMessage(socket, messageType, body);

            // Returns without reading; a reply, if one comes, stays buffered for a later
            // ReadResult on this socket.
            if (noWaitResponse)
            {
                return null;
            }

            // Wait for response.
            return ReadResult(socket);
        }

        /// <summary>
        /// Opens a new connection to the local port for a single request and reply, and the finally
        /// block disconnects it whether the exchange succeeds, times out or throws.
        /// </summary>
        public static object PerformRequestDisconnected(int port,
                                                        TcpMessageType messageType,
                                                        object actionParams = null)
        {
            Socket auxiliarySocket = null;

            try
            {
                auxiliarySocket = Connect(port);

                // Send the message.
                byte[] body = (actionParams != null)
                                  ? Kernel.SerializeObject(actionParams)
                                  : new byte[0];
                SendMessage(auxiliarySocket, messageType, body);

                // Wait for response.
                return ReadResult(auxiliarySocket);
            }
            finally
            {
                // If Connect threw, the variable is still null and Disconnect does nothing.
                Disconnect(ref auxiliarySocket);
            }
        }

        public static Socket Connect(int port)
        {
            Socket socket = null;

            try
            {
                // IPv4 only; the peer is always the local machine on the given port.
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.Connect(IPAddress.Parse("127.0.0.1"), port);

                return socket;
            }
            catch
            {
                // Releases the partly set-up socket and rethrows the original exception.
                Disconnect(ref socket);
                throw;
            }
        }

        /// <summary>
        /// Sends a Bye frame with a 64-byte zero body and shuts the connection down, swallowing
        /// failures there so that a non-null socket is always passed on to disposal.
        /// </summary>
        public static void Disconnect(ref Socket socket)
        {
            if (socket != null)
            {
                try
                {
                    // Only a connected socket gets the Bye frame; an unconnected one is just
                    // disposed.
                    if (socket.Connected)
                    {
                        SendMessage(socket, TcpMessageType.Bye, new byte[64]);
                        socket.Disconnect(false);
                    }
                }
                catch { }

                Kernel.DisposeObjectSafe(ref socket);
            }
        }

        /// <summary>
        /// Polls until a frame ends the wait: OK and ResultReady return the deserialized body, or
        /// null for an empty body, while Error and Bye throw. Other frame types are read and
        /// dropped. With noWaitResponse set, the call returns null the moment the socket has no
        /// buffered bytes instead of sleeping, but still reads any frames already buffered.
        /// </summary>
        public static object ReadResult(Socket socket, bool noWaitResponse = false)
        {
            if (socket == null)
            {
                throw new ArgumentNullException();
            }

            // Wait for response.
            var begin = DateTime.Now;
            // The deadline counts from the start of the call and is checked only between frames,
            // not while ReadMessage blocks in Receive.
            while (!Kernel.ElapcedOrNotSetMs(begin, TIMEOUT_MS))
            {
                if (socket.Available == 0)
                {
                    // Lets a caller that expects no reply drain a buffered one without waiting up
                    // to TIMEOUT_MS.
                    if (noWaitResponse)
                    {
                        return null;
                    }

                    Thread.Sleep(SLEEP_TIME_MS);
                }
                else
                {
                    var response = ReadMessage(socket);

                    if (response.Type.In(TcpMessageType.OK, TcpMessageType.ResultReady))
                    {
                        return response.Body.Length == 0
                                   ? null
                                   : Kernel.DeserializeObject(response.Body);
                    }
                    
                    if (response.Type == TcpMessageType.Error)
                    {
                        // The text was encoded as UTF-8 by SendErrorMessage on the other side.
                        var error = Encoding.UTF8.GetString(response.Body);
                        throw new ApplicationException("Receive error: " + error);
                    }
                    
                    if (response.Type == TcpMessageType.Bye)
                    {
                        throw new ApplicationException("Connection was closed.");
                    }
                }
            }
            
            // Timeout.
            throw new TimeoutException();
        }

        /// <summary>
        /// Reads exactly one frame, the header and then exactly bodyLength body bytes, keeping the
        /// stream aligned on the next header.
        /// </summary>
        public static TcpMessage ReadMessage(Socket socket)
        {
            if (socket == null)
            {
                throw new ArgumentNullException();
            }

            // Read the header.
            var buf = new byte[HEADER_LENGTH];
            // One Receive may deliver fewer than 10 bytes; 0 means the peer closed the connection.
            var received = socket.Receive(buf);
            if (received == 0)
            {
                // Connection closed.
                throw new ApplicationException("Connection was closed.");
            }
            // Example: with 7 bytes received, ReadBytes reads 3 more, which are copied into buf
            // starting at offset 7.
            if (received < HEADER_LENGTH)
            {
                // Header arrived in parts, read the rest of it.
                Array.Copy(ReadBytes(socket, HEADER_LENGTH - received), 0, buf, received, HEADER_LENGTH - received);
            }

            // Validate the header.
            if (buf[0] != HEADER_STARTER[0] ||
                buf[1] != HEADER_STARTER[1] ||
                buf[2] != HEADER_STARTER[2] ||
                buf[3] != HEADER_STARTER[3])
            {
                // Client sent rubbish, drop it.
                throw new ApplicationException("Invalid header.");
            }
            // Byte 4 must match PROTOCOL_VERSION.
            if (buf[4] != PROTOCOL_VERSION)
            {
                throw new ApplicationException("Unsupported protocol version: " + buf[4]);
            }

            // Decode the header.
            var messageType = (TcpMessageType)buf[5];
            // Big-endian length: bytes 00 00 01 2C give (1 << 8) | 0x2C = 300.
            var bodyLength = (buf[6] << 24) | (buf[7] << 16) | (buf[8] << 8) | buf[9];

            // Read the rest of data (body).
            var body = ReadBytes(socket, bodyLength);
            
            return new TcpMessage
            {
                Type = messageType,
                Body = body
            };
        }

        /// <summary>
        /// Sends the text as the UTF-8 body of an Error frame; ReadResult on the other side turns
        /// it into an exception.
        /// </summary>
        public static void SendErrorMessage(Socket socket, string message)
        {
            if (socket == null || message == null)
            {
                throw new ArgumentNullException();
            }

            SendMessage(socket, TcpMessageType.Error, Encoding.UTF8.GetBytes(message));
        }

        /// <summary>
        /// Sends the header and then the body as separate Send calls; a null body becomes empty, in
        /// which case only the header is sent.
        /// </summary>
        public static void SendMessage(Socket socket, TcpMessageType messageType, byte[] body = null)
        {
            if (socket == null)
            {
                throw new ArgumentNullException();
            }
            
            if (body == null)
            {
                body = new byte[0];
            }

            // Encode the header.
            var buf = new byte[HEADER_LENGTH];
            buf[0] = HEADER_STARTER[0];
            buf[1] = HEADER_STARTER[1];
            buf[2] = HEADER_STARTER[2];
            buf[3] = HEADER_STARTER[3];
            buf[4] = PROTOCOL_VERSION;
            buf[5] = (byte)messageType;
            // Most significant byte first: a 300-byte body yields 00 00 01 2C in bytes 6 to 9, as
            // ReadMessage decodes it.
            buf[6] = (byte)((body.Length & 0xff000000) >> 24);
            buf[7] = (byte)((body.Length & 0x00ff0000) >> 16);
            buf[8] = (byte)((body.Length & 0x0000ff00) >> 8);
            buf[9] = (byte)((body.Length & 0x000000ff));

            // Send the header.
            socket.Send(buf, 0, buf.Length, SocketFlags.None);
            
            // Send the message.
            if (body.Length != 0)
            {
                socket.Send(body, 0, body.Length, SocketFlags.None);
            }
        }

        /// <summary>
        /// Streams a ProcessImage frame piece by piece: data length, raw data, width, height, pixel
        /// format as int, capture-time ticks and lastMotionTime ticks. Each numeric field uses
        /// BitConverter's machine byte order, unlike the big-endian header length.
        /// </summary>
        public static void SendProcessImageMessage(Socket socket, BitmapInfo bitmapInfo, DateTime lastMotionTime)
        {
            if (socket == null || bitmapInfo == null)
            {
                throw new ArgumentNullException();
            }

            // Encode the header.
            var buf = new byte[HEADER_LENGTH];
            buf[0] = HEADER_STARTER[0];
            buf[1] = HEADER_STARTER[1];
            buf[2] = HEADER_STARTER[2];
            buf[3] = HEADER_STARTER[3];
            buf[4] = PROTOCOL_VERSION;
            buf[5] = (byte)TcpMessageType.ProcessImage;

            var sizeBuf = BitConverter.GetBytes(bitmapInfo.Data.Length);
            var widthBuf = BitConverter.GetBytes(bitmapInfo.Size.Width);
            var heightBuf = BitConverter.GetBytes(bitmapInfo.Size.Height);
            var pixelFormatBuf = BitConverter.GetBytes((int)bitmapInfo.PixelFormat);
            var timeBuf = BitConverter.GetBytes(bitmapInfo.Time.Ticks);
            var lastMotionBuf = BitConverter.GetBytes(lastMotionTime.Ticks);
            // Must equal the sum of every piece sent below; with 1000 bytes of data and int width
            // and height it is 4 + 1000 + 4 + 4 + 4 + 8 + 8 = 1032.
            var totalLength = sizeBuf.Length + 
                              bitmapInfo.Data.Length + 
                              widthBuf.Length + 
                              heightBuf.Length +
                              pixelFormatBuf.Length + 
                              timeBuf.Length + 
                              lastMotionBuf.Length;
            buf[6] = (byte)((totalLength & 0xff000000) >> 24);
            buf[7] = (byte)((totalLength & 0x00ff0000) >> 16);
            buf[8] = (byte)((totalLength & 0x0000ff00) >> 8);
            buf[9] = (byte)((totalLength & 0x000000ff));

            // Send the header.
            socket.Send(buf, 0, buf.Length, SocketFlags.None);
            
            // Send the content.
            socket.Send(sizeBuf, 0, sizeBuf.Length, SocketFlags.None);
            // The order of these Send calls is the body layout, and totalLength has to stay in
            // step with it.
            socket.Send(bitmapInfo.Data, 0, bitmapInfo.Data.Length, SocketFlags.None);
            socket.Send(widthBuf, 0, widthBuf.Length, SocketFlags.None);
            socket.Send(heightBuf, 0, heightBuf.Length, SocketFlags.None);
            socket.Send(pixelFormatBuf, 0, pixelFormatBuf.Length, SocketFlags.None);
            socket.Send(timeBuf, 0, timeBuf.Length, SocketFlags.None);
            // The last-motion ticks go after the capture time and add 8 bytes to totalLength.
            socket.Send(lastMotionBuf, 0, lastMotionBuf.Length, SocketFlags.None);
        }

        /// <summary>
        /// Blocks until exactly bodyLength bytes are read, storing partial Receive results at
        /// rising offsets; a length of 0 returns an empty array without reading.
        /// </summary>
        private static byte[] ReadBytes(Socket socket, int bodyLength)
        {
            if (socket == null)
            {
                throw new ArgumentNullException();
            }

            // Wait for response.
            DateTime begin = DateTime.Now;
            
            byte[] buf = new byte[bodyLength];
            int totalReceived = 0;
            while (totalReceived < bodyLength)
            {
                int received = socket.Receive(buf, totalReceived, bodyLength - totalReceived, SocketFlags.None);
                // Zero bytes from a blocking Receive means the peer closed the stream mid-frame.
                if (received == 0)
                {
                    throw new ApplicationException("Connection was closed.");
                }
                totalReceived += received;

                // Checked after each chunk, so the limit applies between reads; a Receive that is
                // waiting is not interrupted.
                if (Kernel.ElapcedOrNotSetMs(begin, TIMEOUT_MS))
                {
                    throw new TimeoutException();
                }
            }

            return buf;
        }
    }
}
