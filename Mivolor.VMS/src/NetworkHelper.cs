using System;
using System.Buffers;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Web;
using System.Reflection;
using System.Threading.Tasks;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    /// <summary>
    /// A static class contains useful extension functions concerned with network actions
    /// </summary>
    public static class NetworkHelper
    {
        private const int MAX_CONCURENT_CONNECTION_NUMBER = 10000;
        private static object _syncRoot = new object();
        private static bool _isTls12Enabled = false;

        /// <summary>
        /// The name of application for using in UserAgent field of HTTP-request
        /// </summary>
        public const string UserAgentName = "MivolorVMS";
        /// <summary>
        /// Size of system buffer size for receiving data from network. Please note that it can differs from actually set value
        /// </summary>
        public const int SocketReceiveBufferSize = 2097152;

        /// <summary>
        /// Allow to send concurent http requests to the site
        /// </summary>
        public static void SetMaxConnectionLimit()
        {
            lock (_syncRoot)
            {
                try
                {
                    // this setting operation can throw ArgumentOutOfRangeException if .NET Framework has no support of that much concurent connections or overall system limitation
                    if (ServicePointManager.DefaultConnectionLimit < int.MaxValue)
                    {
                        ServicePointManager.DefaultConnectionLimit = int.MaxValue;
                    }
                }
                catch (Exception)
                {
                    if(ServicePointManager.DefaultConnectionLimit < MAX_CONCURENT_CONNECTION_NUMBER)
                        ServicePointManager.DefaultConnectionLimit = MAX_CONCURENT_CONNECTION_NUMBER;
                }
            }
        }

        /// <summary>
        /// Enables Tls 1.2 security protocol, if the OS supports it
        /// </summary>
        public static bool EnableTls12Safe()
        {
            lock (_syncRoot)
            {
                try
                {
                    if (!_isTls12Enabled)
                    {
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                                               SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                        _isTls12Enabled = true;
                    }
                    return true;
                }
                catch (Exception e)
                {
                    DebugLog.Errors.WriteError("Cannot enable Tls 1.2.", e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Creates full HTTP uri using given parameters
        /// </summary>
        /// <param name="address"></param>
        /// <param name="port"></param>
        /// <param name="relativeUrl"></param>
        /// <param name="urlParams"></param>
        /// <returns>Absolute uri</returns>
        public static string CreateHttpUri(string address, int port, string relativeUrl, string urlParams)
        {
            if (address == null)
            {
                throw new ArgumentNullException();
            }

            if (relativeUrl == null)
            {
                relativeUrl = string.Empty;
            }

            if (urlParams == null)
            {
                urlParams = string.Empty;
            }

            return CreateAbsoluteUrl(address, port, relativeUrl, urlParams, "http", 80);
        }

        /// <summary>
        /// Creates full RTSP uri using given parameters
        /// </summary>
        /// <param name="address"></param>
        /// <param name="port"></param>
        /// <param name="relativeUrl"></param>
        /// <param name="urlParams"></param>
        /// <returns></returns>
        public static string CreateRtspUri(string address, int port, string relativeUrl, string urlParams)
        {
            if (address == null)
            {
                throw new ArgumentNullException();
            }

            if (relativeUrl == null)
            {
                relativeUrl = string.Empty;
            }

            if (urlParams == null)
            {
                urlParams = string.Empty;
            }

            return CreateAbsoluteUrl(address, port, relativeUrl, urlParams, "rtsp", 554);
        }

        /// <summary>
        /// Creates full such uri using given parameters
        /// </summary>
        private static string CreateAbsoluteUrl(string address, int port, string relativeUrl, string urlParams, string protocolString, int defaultPort)
        {
            var portString = string.Empty;
            if (port != defaultPort)
            {
                portString = ":" + port;
            }

            if (!relativeUrl.StartsWith("/"))
            {
                relativeUrl = "/" + relativeUrl;
            }

            var url = string.Format("{0}://{1}{2}{3}", protocolString, address, portString, relativeUrl);
            if (url.EndsWith("/"))
            {
                url = url.Substring(0, url.Length - 1);
            }

            if (urlParams != string.Empty)
            {
                if (urlParams.StartsWith("/"))
                {
                    url += urlParams;
                }
                else
                {
                    if(urlParams.StartsWith("?") || urlParams.StartsWith("&"))  // we don't want repeatable "?"/"&" characters when have many pieces
                    {
                        urlParams = urlParams.Substring(1, urlParams.Length - 1); // cut off leading "?&"
                    }

                    url = url + (url.IndexOf('?') == -1 ? "?" : "&") + urlParams;
                }
            }
            return url;
        }

        /// <summary>
        /// Silently sets ReceiveBufferSize to our needs (if socket is not null)
        /// </summary>
        public static void SetReceiveBufferSizeSafe(Socket socket)
        {
            try
            {
                if (socket != null)
                {
                    socket.ReceiveBufferSize = SocketReceiveBufferSize;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Silently sets ReceiveBufferSize to our needs (if ServicePoint is not null)
        /// </summary>
        public static void SetReceiveBufferSizeSafe(ServicePoint servicePoint)
        {
            try
            {
                if (servicePoint != null)
                {
                    servicePoint.ReceiveBufferSize = SocketReceiveBufferSize;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Performs a socket connection with timeout option
        /// </summary>
        /// <exception cref="SocketException">if connection error. See ErrorCode for details</exception>
        /// <exception cref="TimeoutException">if timeout connection error</exception>
        /// <exception cref="ArgumentNullException">if null value is passed in any parameter</exception>
        public static void ConnectSocketWithTimeout (Socket socket, string address, int port, int timeoutMs)
        {
            if (socket == null || address == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                socket.Blocking = false;
                socket.Connect(AddressStringToIPAddress(address), port);
            }
            catch (SocketException e)
            {
                if (e.SocketErrorCode != SocketError.WouldBlock)
                {
                    throw;
                }
                
                var timeoutMcS = timeoutMs * 1000;
                if (!socket.Poll(timeoutMcS, SelectMode.SelectWrite)) // check status during timeout period
                {
                    throw new TimeoutException();
                }
                var error = (int)socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Error);
                if (error != 0)     // a refused connection also polls as writable
                {
                    throw new SocketException(error);
                }
                socket.Blocking = true;   // revert to sync mode
            }
        }

        /// <summary>
        /// Creates IP address object using given ip-address or hostname
        /// </summary>
        public static IPAddress AddressStringToIPAddress(string address)
        {
            if (!IPAddress.TryParse(address, out IPAddress res)) // maybe DNS-resolving is needed
            {
                var entries = Dns.GetHostEntry(address).AddressList;
                foreach (IPAddress iPAddress in entries) // try to find heading ipv4 address
                {
                    if (iPAddress.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return iPAddress;
                    }
                }
                return entries[0]; // if it's not found, just return the first element
            }

            return res;
        }

        /// <summary>
        /// Tries to get an Internal Socket from HttpWebResponse instance
        /// </summary>
        /// <returns>null if no access is declined or any network error occured</returns>
        public static Socket TryGetSocket(HttpWebResponse response)
        {
            Socket socket = null;
            if (response != null)
            {
                var responseStream = response.GetResponseStream();
                try
                {
                    // key 1
                    var info1 = responseStream.GetType().GetProperty("InternalSocket", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (info1 != null)
                    {
                        socket = (Socket)info1.GetValue(responseStream, null);
                    }
                    else
                    {
                        // key 2
                        var info2 = responseStream.GetType().GetProperty("Connection", BindingFlags.NonPublic | BindingFlags.Instance);
                        if(info2 != null)
                        {
                            var listenValue = info2.GetValue(responseStream, null);
                            var info21 = listenValue.GetType().GetProperty("NetworkStream", BindingFlags.NonPublic | BindingFlags.Instance);
                            if (info21 != null)
                            {
                                var listenStreamProperty = (NetworkStream)info21.GetValue(listenValue, null);
                                info1 = listenStreamProperty.GetType().GetProperty("InternalSocket", BindingFlags.NonPublic | BindingFlags.Instance);
                                if (info1 != null)
                                {
                                    socket = (Socket) info1.GetValue(listenStreamProperty, null);
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }

            return socket;
        }

        /// <summary>
        /// Writes whole the buffer to the output stream with MTU optimization enabled
        /// </summary>
        public static void WriteWithMTUs(Stream responseStream, byte[] buffer)
        {
            if (responseStream == null || buffer == null)
            {
                throw new ArgumentNullException();
            }

            WriteWithMTUs(responseStream, buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Writes whole the buffer to the output stream with MTU optimization enabled
        /// </summary>
        public static void WriteWithMTUs(Stream responseStream, byte[] buffer, int index, int length)
        {
            if (responseStream == null || buffer == null)
            {
                throw new ArgumentNullException();
            }

            if(index < 0 || length < 0 || (index + length) > buffer.Length)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (length > 0)
            {
                int mtu = GlobalAppFlags.MaximumTransferUnitSize;
                var blockShift = index;
                var blockEnd = index + length;
                while (blockShift < blockEnd)
                {
                    var blockLength = Math.Min(mtu, blockEnd - blockShift);
                    responseStream.Write(buffer, blockShift, blockLength);
                    blockShift += blockLength;
                }
            }
        }

        /// <summary>
        /// Writes whole the buffer to the output stream with MTU optimization enabled
        /// Task extension variant
        /// </summary>
        public static async Task WriteWithMTUsAsync(Stream responseStream, byte[] buffer)
        {
            if (responseStream == null || buffer == null)
            {
                throw new ArgumentNullException();
            }

            await WriteWithMTUsAsync(responseStream, buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Writes whole the buffer to the output stream with MTU optimization enabled
        /// Task extension variant
        /// </summary>
        public static async Task WriteWithMTUsAsync(Stream responseStream, byte[] buffer, int index, int length)
        {
            if (responseStream == null || buffer == null)
            {
                throw new ArgumentNullException();
            }

            if (index < 0 || length < 0 || (index + length) > buffer.Length)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (length > 0)
            {
                int mtu = GlobalAppFlags.MaximumTransferUnitSize;
                var blockShift = index;
                var blockEnd = index + length;
                while (blockShift < blockEnd)
                {
                    var blockLength = Math.Min(mtu, blockEnd - blockShift);
                    await responseStream.WriteAsync(buffer, blockShift, blockLength);
                    blockShift += blockLength;
                }
            }
        }

        /// <summary>
        /// Tries to parse address and port values from uriString
        /// </summary>
        /// <param name="uriString"></param>
        /// <param name="defaultPort"></param>
        /// <param name="address"></param>
        /// <param name="port"></param>
        public static void ParseUriToAddressAndPort(string uriString, int defaultPort, out string address, out int port)
        {
            if (uriString == null)
            {
                throw new ArgumentNullException();
            }

            address = uriString;
            port = defaultPort;

            try
            {
                var uri = new Uri(uriString);
                if (uri.Host.Length == 0)     // "host:port" reads as a scheme and a path
                {
                    throw new UriFormatException();
                }
                address = uri.Host;
                port = uri.IsDefaultPort ? defaultPort : uri.Port;
            }
            catch (UriFormatException)     // OK, it's just a string, not an uri
            {
                if (uriString.Contains(":"))
                {
                    var split = uriString.Split(':');
                    address = split[0];
                    if (split.Length > 1 && Int32.TryParse(split[1], out int newPort))
                    {
                        port = newPort;
                    }
                }
            }
        }
    }
}
