using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivolor.VMS
{
    /// <summary>
    /// Set of parameters for initialization camera object process.
    /// </summary>
    [Serializable]
    public class CameraDetectResult : NamedObject
    {
        private List<CameraModel> _models = new List<CameraModel>();
        private string _address = string.Empty;
        private string _username = string.Empty;
        private string _password = string.Empty;
        private int _port = 80;
        private int _rtspPort = 554;
        private string _deviceName = string.Empty;

        /// <summary>
        /// Gets or sets the found compatible models of the camera.
        /// </summary>
        public List<CameraModel> Models
        {
            get { return _models; }
            set { _models = value ?? new List<CameraModel>(); }
        }

        /// <summary>
        /// Gets or sets the IP address.
        /// </summary>
        public string Address
        {
            get { return _address; }
            set { _address = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the HTTP port number.
        /// </summary>
        public int Port
        {
            get { return _port; }
            // Only negative values fall back to 80; zero and values above 65535 are stored as they
            // are.
            set { _port = value < 0 ? 80 : value; }
        }

        /// <summary>
        /// Gets or sets the RTSP port number.
        /// </summary>
        public int RtspPort
        {
            get { return _rtspPort; }
            set { _rtspPort = value < 0 ? 554 : value; }
        }

        /// <summary>
        /// Gets or sets user name.
        /// </summary>
        public string Username
        {
            get { return _username; }
            set { _username = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets password.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets device name.
        /// </summary>
        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets source protocol.
        /// </summary>
        public CameraDetectProtocol Protocol { get; set; }

         #region Public methods

        public CameraDetectResult()
        {
        }

        protected CameraDetectResult(CameraDetectResult result)
            : base(result)
        {
            // The detected models are cloned so the result owns its own CameraModel instances.
            Models = result.Models.CloneAllItems();
            Address = result.Address;
            Port = result.Port;
            RtspPort = result.RtspPort;
            Username = result.Username;
            Password = result.Password;
            DeviceName = result.DeviceName;
            Protocol = result.Protocol;
        }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        public override object Clone()
        {
            return new CameraDetectResult(this);
        }

        /// <summary>
        /// Get supported protocol of camera model by detect results
        /// </summary>
        public CameraProtocol GetSupportedProtocol(CameraModel model)
        {
            if (model != null)
            {
                // Unknown passes every branch, so the first protocol family found wins in this
                // order: RTSP, then HTTP video, then HttpJpeg, then Automatic.
                if (Protocol.In(CameraDetectProtocol.RtspVideo, CameraDetectProtocol.Unknown))
                {
                    var list = model.Protocols.Where(p => p.IsRtsp()).ToList();
                    if (list.Count > 0)
                    {
                        // Among RTSP protocols the preference is H264, then H265, then MPEG4, and
                        // after that whichever RTSP protocol the model lists first.
                        if (list.Contains(CameraProtocol.RtspH264))
                        {
                            return CameraProtocol.RtspH264;
                        }

                        if (list.Contains(CameraProtocol.RtspH265))
                        {
                            return CameraProtocol.RtspH265;
                        }

                        if (list.Contains(CameraProtocol.RtspMpeg4))
                        {
                            return CameraProtocol.RtspMpeg4;
                        }

                        return list[0];
                    }
                }

                if (Protocol.In(CameraDetectProtocol.HttpVideo, CameraDetectProtocol.Unknown))
                {
                    // HttpJpeg is left out here so it is chosen only by its own branch below.
                    var list = model.Protocols.Where(p => p.IsHttp() && p != CameraProtocol.HttpJpeg).ToList();
                    if (list.Count > 0)
                    {
                        return list[0];
                    }
                }

                if (Protocol.In(CameraDetectProtocol.HttpJpeg, CameraDetectProtocol.Unknown) && model.Protocols.Contains(CameraProtocol.HttpJpeg))
                {
                    return CameraProtocol.HttpJpeg;
                }

                if (Protocol.In(CameraDetectProtocol.Automatic, CameraDetectProtocol.Unknown) && model.Protocols.Contains(CameraProtocol.Automatic))
                {
                    return CameraProtocol.Automatic;
                }
            }

            // A null model, or one with no protocol matching the detected kind, falls back to
            // HttpMjpeg.
            return CameraProtocol.HttpMjpeg;
        }

        /// <summary>
        /// Searches the list for a value with the specified parameter.
        /// </summary>
        /// <param name="detectResults">The detect results list.</param>.
        /// <param name="address">The address to search.</param>
        /// <param name="port">The port port to search.</param>
        /// <returns>A CameraDetectResult, if found; otherwise null.</returns>
        public static object Search(List<CameraDetectResult> detectResults, string address, int port)
        {
            if (detectResults == null || address == null)
            {
                throw new ArgumentNullException();
            }

            foreach (var detectResult in detectResults)
            {
                // The address match ignores case and the port must match exactly. The first match
                // in list order is returned, so duplicates after it are never found.
                if (string.Equals(detectResult.Address, address, StringComparison.OrdinalIgnoreCase)
                    && detectResult.Port == port)
                {
                    return detectResult;
                }
            }

            return null;
        }

        #endregion
    }
}
