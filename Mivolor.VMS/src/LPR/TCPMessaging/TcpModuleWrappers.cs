/*
 * Client-side proxies that forward LPR calls to a local process over the TcpHelper protocol.
 * TcpFactoryWrapper sends one-shot requests, each on its own connection to
 * LPRCameraModule.TcpPort, and casts the deserialized reply. TcpDetectorWrapper keeps one socket,
 * opened on the first ProcessImage call with a CreateDetector request that carries the serialized
 * module. Callers alternate ProcessImage and GetResult. ProcessImage sends either an image frame
 * or, when motion gating skips the image, a keep-alive, and records in _isWaitingForResult whether
 * a reply is due; that flag decides whether GetResult waits or returns at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net.Sockets;
using Mivolor.VMS.LPR;
using Mivolor.VMS.LPR.TCPMessaging;

namespace Mivolor.VMS.LPR.TCPMessaging
{
    #region Service parameters

    /// <summary>
    /// Passed as the Initialize request body, which PerformRequestDisconnected serializes with
    /// Kernel.SerializeObject.
    /// </summary>
    [Serializable]
    public class TcpInitializeParams
    {
        #region Constructors

        /// <summary>
        /// A null version is rejected here, so an Initialize request never carries one.
        /// </summary>
        public TcpInitializeParams(Version vmsVersion, byte licenseCount, bool isDemoMode)
        {
            if (vmsVersion == null)
            {
                throw new ArgumentNullException();
            }

            VmsVersion = vmsVersion;
            LicenseCount = licenseCount;
            IsDemoMode = isDemoMode;
        }

        #endregion

        #region Readonly fields

        public readonly Version VmsVersion;

        public readonly byte LicenseCount;

        public readonly bool IsDemoMode;

        #endregion
    }

    #endregion

    public class TcpFactoryWrapper
    {
        #region Properties

        public int Port
        {
            // Read on every call, so each request uses the current value of
            // LPRCameraModule.TcpPort.
            get { return LPRCameraModule.TcpPort; }
        }

        #endregion

        #region Methods

        public bool GetIsInitialized()
        {
            // An empty reply body comes back as null, and unboxing null to bool throws;
            // GetChannelCount unboxes to int the same way.
            return (bool)TcpHelper.PerformRequestDisconnected(Port,
                                                              TcpMessageType.GetIsInitialized);
        }

        public void Initialize(Version vmsVersion, byte licenseCount, bool isDemoMode)
        {
            var parameters = new TcpInitializeParams(vmsVersion, licenseCount, isDemoMode);
            TcpHelper.PerformRequestDisconnected(Port,
                                                 TcpMessageType.Initialize,
                                                 parameters);
        }

        public void Free()
        {
            TcpHelper.PerformRequestDisconnected(Port,
                                                 TcpMessageType.Free);
        }

        public Version GetVersion()
        {
            return (Version)TcpHelper.PerformRequestDisconnected(Port,
                                                                 TcpMessageType.GetVersion);
        }

        public int GetChannelCount()
        {
            return (int)TcpHelper.PerformRequestDisconnected(Port,
                                                             TcpMessageType.GetChannelCount);
        }

        #endregion
    }

    public class TcpDetectorWrapper : ILPRInternalDetector, IDisposable
    {
        #region Constants

        /// <summary>
        /// Minimum gap between keep-alive frames sent while images are being skipped.
        /// </summary>
        private const int KEEP_ALIVE_MS = 1000;

        #endregion

        #region Properties

        /// <summary>
        /// Method's value for this implementation is always -1.
        /// </summary>
        public int Channel { get { return -1; } }

        #endregion
        
        #region Constructors

        public TcpDetectorWrapper(LPRCameraModule module, Version lprVersion, int port)
        {
            if (module == null)
            {
                throw new ArgumentNullException();
            }

            _module = module;
            _lprVersion = lprVersion;
            _port = port;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Both times are set to now, so the time since motion is near zero and, with a
        /// non-negative LPRAnalyseAfterMotionSec, the motion gate lets the image through.
        /// </summary>
        public void ProcessImage(byte[] bitmapData, Size bitmapSize, PixelFormat pixelFormat)
        {
            ProcessImage(bitmapData,
                         bitmapSize,
                         pixelFormat,
                         DateTime.Now,
                         DateTime.Now);
        }

        public void ProcessImage(byte[] bitmapData, Size bitmapSize, PixelFormat pixelFormat, DateTime bitmapTime, DateTime lastMotionTime)
        {
            ConnectDelayed();
            var isMotionMode = _module.AnalyzeOnMotion;
            // Example: with LPRAnalyseAfterMotionSec at 5 and AnalyzeOnMotion on, motion 3 s ago
            // sends the image, while motion 7 s ago skips it.
            var isLastMotionDurable = ((DateTime.Now - lastMotionTime).TotalSeconds <= GlobalAppFlags.LPRAnalyseAfterMotionSec);

            if (isMotionMode && !isLastMotionDurable)
            {
                // Because of performance reasons we skip the call,
                // so core doesn't have a chance to check connection.
                if (Kernel.ElapcedOrNotSetMs(_lastSendTime, KEEP_ALIVE_MS))
                {
                    // Sent at most once per KEEP_ALIVE_MS while images are being skipped.
                    TcpHelper.SendMessage(_socket, TcpMessageType.KeepAlive, new byte[64]);
                    _lastSendTime = DateTime.Now;
                }

                // A skipped image expects no reply, so the next GetResult does not wait.
                _isWaitingForResult = false;

                return;
            }

            var bitmapInfo = new BitmapInfo(bitmapData, bitmapSize, pixelFormat, bitmapTime);
            TcpHelper.SendProcessImageMessage(_socket, bitmapInfo, lastMotionTime);
            _lastSendTime = DateTime.Now;
            // Only LPR versions for which OldVersionSupportHelper reports a guaranteed response
            // make GetResult wait up to TIMEOUT_MS; for other versions GetResult only drains what
            // is already buffered.
            _isWaitingForResult = OldVersionSupportHelper.IsLPRTcpResponseGaranteed(_lprVersion);
        }

        public List<LPREventInfo> GetResult()
        {
            // A null or non-list reply, including the null returned when not waiting and nothing
            // is buffered, becomes an empty list.
            var results = TcpHelper.ReadResult(_socket, !_isWaitingForResult) as List<LPREventInfo>;
            if (results == null)
            {
                results = new List<LPREventInfo>();
            }

            _isWaitingForResult = false;

            return results;
        }

        public void Dispose()
        {
            TcpHelper.Disconnect(ref _socket);
        }

        /// <summary>
        /// Does nothing once a socket exists; if the connect or the CreateDetector request fails,
        /// the wrapper disposes its socket and rethrows.
        /// </summary>
        private void ConnectDelayed()
        {
            if (_socket == null)
            {
                try
                {
                    _socket = TcpHelper.Connect(_port);

                    // Pass the module to remote API.
                    bool noWaitResponse = !OldVersionSupportHelper.IsLPRTcpResponseGaranteed(_lprVersion);
                    // For versions without a guaranteed response, the CreateDetector reply is not
                    // awaited.
                    TcpHelper.PerformRequest(_socket,
                                             TcpMessageType.CreateDetector,
                                             _module,
                                             noWaitResponse);
                }
                catch
                {
                    Dispose();
                    throw;
                }
            }
        }

        #endregion

        #region Private members

        private LPRCameraModule _module;
        private Version _lprVersion;
        private int _port;
        /// <summary>
        /// Opened by ConnectDelayed and released by Dispose through TcpHelper.Disconnect.
        /// </summary>
        private Socket _socket;
        private DateTime _lastSendTime;
        /// <summary>
        /// True only after an image was sent to a version with a guaranteed response; GetResult
        /// clears it.
        /// </summary>
        private bool _isWaitingForResult;

        #endregion
    }
}
