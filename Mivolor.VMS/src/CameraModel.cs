using System;
using System.Collections.Generic;
using System.Globalization;

namespace Mivolor.VMS
{
    /// <summary>
    /// Camera models for auto detect.
    /// </summary>
    [Serializable]
    public class CameraModel : BaseObject, INamedObject
    {
        # region Properties

        private string _vendor = string.Empty;
        private string _model = string.Empty;
        private string _defaultUserName = string.Empty;
        private string _defaultPassword = string.Empty;
        private List<string> _resolutions = new List<string>();
        private List<string> _drivers = new List<string>();
        private List<CameraProtocol> _protocols = new List<CameraProtocol>();
        /// <summary>
        /// The defaults 80 and 554 are the standard HTTP and RTSP ports; the port setters fall back
        /// to these values.
        /// </summary>
        private int _defaultHttpPort = 80;
        private int _defaultRtspPort = 554;
        private bool _isTested;

        /// <summary>
        /// Gets or sets the vendor.
        /// </summary>
        public string Vendor
        {
            get { return _vendor; }
            set { _vendor = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        public string Model
        {
            get { return _model; }
            set { _model = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the driver identifiers list.
        /// </summary>
        public List<string> Drivers
        {
            get { return _drivers; }
            set { _drivers = value ?? new List<string>(); }
        }

        /// <summary>
        /// Gets or sets the capabilities of the camera model.
        /// </summary>
        public CameraModelCapabilities Capabilities { get; set; }

        /// <summary>
        /// Gets or sets the default user name.
        /// </summary>
        public string DefaultUserName
        {
            get { return _defaultUserName; }
            set { _defaultUserName = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the default password.
        /// </summary>
        public string DefaultPassword
        {
            get { return _defaultPassword; }
            set { _defaultPassword = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets available resolutions for the camera model.
        /// </summary>
        public List<string> Resolutions
        {
            get { return _resolutions; }
            set { _resolutions = value ?? new List<string>(); }
        }

        /// <summary>
        /// Gets or sets available protocols for the camera model.
        /// </summary>
        public List<CameraProtocol> Protocols
        {
            get { return _protocols; }
            set { _protocols = value ?? new List<CameraProtocol>(); }
        }

        /// <summary>
        /// Gets or sets the default HTTP port.
        /// </summary>
        public int DefaultHttpPort
        {
            get { return _defaultHttpPort; }
            set
            {
                // Values outside 1 to 65535 are not rejected; they reset the port to 80. For
                // example, 0 or 70000 both store 80.
                if (value < 1 || value > 65535)
                {
                    _defaultHttpPort = 80;
                    return;
                }

                _defaultHttpPort = value;
            }
        }

        /// <summary>
        /// Gets or sets the default RTSP port.
        /// </summary>
        public int DefaultRtspPort
        {
            get { return _defaultRtspPort; }
            set
            {
                // Values out of range reset the port to 554 and do not throw.
                if (value < 1 || value > 65535)
                {
                    _defaultRtspPort = 554;
                    return;
                }

                _defaultRtspPort = value;
            }
        }

        /// <summary>
        /// Gets or sets the value that indicates whether to use UDP for RTSP transport protocol by default.
        /// </summary>
        public bool DefaultRtspUseUdp { get; set; }

        /// <summary>
        /// Gets or sets value that indicates whether this model has been Tested
        /// </summary>
        public bool IsTested
        {
            get { return _isTested; }
            set { _isTested = value; }
        }

        # endregion

        # region Not Database Properties

        /// <summary>
        /// Gets the name of CameraModel (vendor and model, for example "Axis 211").
        /// </summary>
        public string Name
        {
            // Name is built from vendor and model with a space between. When both are empty the
            // result is a single space.
            get { return _vendor + " " + _model; }
        }

        /// <summary>
        /// Gets or sets the value that indicates whether a camera model supports the built-in motion detection.
        /// </summary>
        public bool SupportsMotionDetection
        {
            get { return SupportsCapability(CameraModelCapabilities.MotionDetection); }
            set { SetCapability(CameraModelCapabilities.MotionDetection, value); }
        }

        /// <summary>
        /// Gets or sets the value that indicates whether a camera model supports input or output commands.
        /// </summary>
        public bool SupportsInputOutput
        {
            get { return SupportsCapability(CameraModelCapabilities.InputOutput); }
            set { SetCapability(CameraModelCapabilities.InputOutput, value); }
        }

        /// <summary>
        /// Gets or sets the value that indicates whether a camera model supports several video source connections.
        /// </summary>
        public bool SupportsSeveralConnections
        {
            get { return SupportsCapability(CameraModelCapabilities.SeveralConnections); }
            set { SetCapability(CameraModelCapabilities.SeveralConnections, value); }
        }

        /// <summary>
        /// Gets the value that indicates whether a camera model supports camera number.
        /// </summary>
        public bool SupportsCameraNumber()
        {
            return SupportsCapability(CameraModelCapabilities.CameraNumber);
        }

        /// <summary>
        /// Returns true if CompressionParam parameter in the URL can be applied to the current model and protocol
        /// </summary>
        public bool SupportsCompressionParam(CameraProtocol protocol, bool baseSource)
        {
            var noLimitations = SupportsCapability(CameraModelCapabilities.CompressionParam);
            // This is true for every non-RTSP protocol. For RTSP it also needs the RtspUrlParams
            // flag.
            var acceptAsRtptUrlParam = !protocol.IsRtsp() || SupportsCapability(CameraModelCapabilities.RtspUrlParams);
            // When UrlParamsBaseSourceOnly is set, the parameter applies only to the base source.
            var acceptAsBaseSourceParam = baseSource || !SupportsCapability(CameraModelCapabilities.UrlParamsBaseSourceOnly);
            return noLimitations && acceptAsRtptUrlParam && acceptAsBaseSourceParam;
        }

        /// <summary>
        /// Returns true if FpsParam parameter in the URL can be applied to the current model and protocol
        /// </summary>
        public bool SupportsFpsParam(CameraProtocol protocol, bool baseSource)
        {
            var noLimitations = SupportsCapability(CameraModelCapabilities.FpsParam);
            var acceptAsRtptUrlParam = !protocol.IsRtsp() || SupportsCapability(CameraModelCapabilities.RtspUrlParams);
            var acceptAsBaseSourceParam = baseSource || !SupportsCapability(CameraModelCapabilities.UrlParamsBaseSourceOnly);
            return noLimitations && acceptAsRtptUrlParam && acceptAsBaseSourceParam;
        }

        /// <summary>
        /// Returns true if ResolutionParam parameter in the URL can be applied to the current model and protocol
        /// </summary>
        public bool SupportsResolutions(CameraProtocol protocol, bool baseSource)
        {
            // Resolution parameters are offered only when the model lists at least one resolution.
            // No capability flag is needed.
            var noLimitations = Resolutions.Count > 0;
            var acceptAsRtptUrlParam = !protocol.IsRtsp() || SupportsCapability(CameraModelCapabilities.RtspUrlParams);
            var acceptAsBaseSourceParam = baseSource || !SupportsCapability(CameraModelCapabilities.UrlParamsBaseSourceOnly);
            return noLimitations && acceptAsRtptUrlParam && acceptAsBaseSourceParam;
        }

        /// <summary>
        /// Returns true if every other than ResolutionParam parameter in the URL can be applied to the current model and protocol
        /// </summary>
        public bool SupportsUrlParams(CameraProtocol cameraProtocol)
        {
            return true;
        }

        /// <summary>
        /// Gets the value that indicates whether a camera model supports audio receiving.
        /// </summary>
        public bool SupportsAudio()
        {
            return SupportsCapability(CameraModelCapabilities.ReceiveAudio);
        }

        /// <summary>
        /// Gets a value that indicates whether a camera model supports audio receiving within video stream.
        /// </summary>
        public bool SupportsAudioWithVideoInOneStream()
        {
            return SupportsCapability(CameraModelCapabilities.RtspAudioWithVideoInOneStream) ||
                   SupportsCapability(CameraModelCapabilities.RtspAudioWithVideoInOneStreamByDefault);
        }

        /// <summary>
        /// Gets a value that indicates whether a camera model supports audio sending.
        /// </summary>
        public bool SupportsAudioSending()
        {
            return SupportsCapability(CameraModelCapabilities.SendAudio);
        }

        /// <summary>
        /// Gets a value that indicates whether a camera model supports built-in analytics.
        /// </summary>
        public bool SupportsBuiltInAnalytics()
        {
            return SupportsCapability(CameraModelCapabilities.BuiltInAnalyticsTypeA) ||
                   SupportsCapability(CameraModelCapabilities.BuiltInAnalyticsTypeB) ||
                   SupportsCapability(CameraModelCapabilities.BuiltInExtAnalyticsHuawei);
        }

        /// <summary>
        /// Gets a value that indicates whether a camera model supports built-in extended analytics.
        /// </summary>
        public bool SupportsBuiltInExtAnalytics()
        {
            return SupportsCapability(CameraModelCapabilities.BuiltInExtAnalyticsTypeFR);
        }

        /// <summary>
        /// Gets a value that indicates whether a camera model supports built-in archive.
        /// </summary>
        public bool SupportsBuiltInArchive()
        {
            return SupportsCapability(CameraModelCapabilities.BuiltInArchive);
        }

        /// <summary>
        /// Gets a value that indicates whether it is possible to use any other protocol
        /// along with the main protocol on a device without mounting additional images
        /// </summary>
        public bool AllSourceProtocol(CameraProtocol value)
        {
            // HttpJpeg can run alongside other protocols only when JpegBaseSourceOnly is absent.
            // Every protocol also needs SeveralConnections.
            return SupportsSeveralConnections && (value != CameraProtocol.HttpJpeg || !SupportsCapability(CameraModelCapabilities.JpegBaseSourceOnly));
        }

        # endregion

        public CameraModel()
            : base()
        {
        }

        protected CameraModel(CameraModel model)
            : base(model)
        {
            Vendor = model.Vendor;
            Model = model.Model;
            Capabilities = model.Capabilities;
            Protocols = new List<CameraProtocol>(model.Protocols);
            DefaultUserName = model.DefaultUserName;
            DefaultPassword = model.DefaultPassword;
            DefaultHttpPort = model.DefaultHttpPort;
            DefaultRtspPort = model.DefaultRtspPort;
            DefaultRtspUseUdp = model.DefaultRtspUseUdp;
            IsTested = model.IsTested;
            // Resolutions and Drivers are copied item by item into the new instance's own lists.
            foreach (var item in model.Resolutions)
            {
                Resolutions.Add(item);
            }

            foreach (var item in model.Drivers)
            {
                Drivers.Add(item);
            }
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            var item = (CameraModel)obj;
            // Counts are compared first, so the index loops below never run past the end of the
            // other model's lists.
            if (Vendor != item.Vendor || Model != item.Model || Capabilities != item.Capabilities || DefaultUserName != item.DefaultUserName
                || DefaultPassword != item.DefaultPassword || Protocols.Count != item.Protocols.Count || Resolutions.Count != item.Resolutions.Count
                || Drivers.Count != item.Drivers.Count || DefaultHttpPort != item.DefaultHttpPort || DefaultRtspPort != item.DefaultRtspPort
                || DefaultRtspUseUdp != item.DefaultRtspUseUdp || IsTested != item.IsTested)
            {
                return false;
            }

            // List order matters: the same protocols in a different order make the models unequal.
            for (var i = 0; i < Protocols.Count; i++)
            {
                if (item.Protocols[i] != Protocols[i])
                {
                    return false;
                }
            }

            for (var i = 0; i < Resolutions.Count; i++)
            {
                if (item.Resolutions[i] != Resolutions[i])
                {
                    return false;
                }
            }

            for (var i = 0; i < Drivers.Count; i++)
            {
                if (item.Drivers[i] != Drivers[i])
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        public override object Clone()
        {
            return new CameraModel(this);
        }

        /// <summary>
        /// Gets a value indicating whether a camera model supports a given capability.
        /// </summary>
        public bool SupportsCapability(CameraModelCapabilities capability)
        {
            // Every bit of the argument must be set. Passing a combined mask asks whether all of
            // its flags are present, not just one of them.
            return (Capabilities & capability) == capability;
        }

        /// <summary>
        /// Removes params from URL
        /// </summary>
        public string RemoveUrlParams(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }

            var paramsIndex = url.IndexOf('?');
            return paramsIndex == -1 ? url : url.Substring(0, paramsIndex);
        }

        /// <summary>
        /// Sets a value indicating whether a camera model supports a given capability.
        /// </summary>
        public void SetCapability(CameraModelCapabilities capability, bool value)
        {
            // The current state is tested before XOR, so clearing a flag that is already clear
            // leaves it unset and does not toggle it back on.
            if (value && !SupportsCapability(capability))
            {
                Capabilities = Capabilities | capability;
            }
            else if (!value && SupportsCapability(capability))
            {
                Capabilities = Capabilities ^ capability;
            }
        }

        /// <summary>
        /// Finds quickly a camera model with the closest 'vendor' and 'model' fields to a required one.
        /// </summary>
        public static CameraModel SearchRoughByName(List<CameraModel> list, string name)
        {
            if (list == null || name == null)
            {
                throw new ArgumentNullException();
            }

            // Splits on single spaces, so repeated spaces produce empty words. Only the first
            // three words are ever used.
            var words = name.Split(' ');
            CameraModel model = null;

            // trying to search with two words in the option vendor and one user for model
            if (words.Length > 2)
            {
                // For three or more words, three splits are tried in order: vendor of two words;
                // model of two words; the first and third words, skipping the middle one. The
                // first hit wins.
                model = SearchRoughByName(list, words[0] + " " + words[1], words[2]);
            }

            // trying to search with one word in the option vendor and two user for model.
            if (words.Length > 2 && model == null)
            {
                model = SearchRoughByName(list, words[0], words[1] + " " + words[2]);
            }

            // trying to search with one word in the option vendor and one user for model.
            if (words.Length > 2 && model == null)
            {
                model = SearchRoughByName(list, words[0], words[2]);
            }

            // trying to search with one word in the option vendor and one user for model.
            if (words.Length == 2 && model == null)
            {
                // A name with one word never reaches a vendor and model split. It falls to no
                // search at all, because the model-only search below needs more than one word.
                model = SearchRoughByName(list, words[0], words[1]);
            }

            // trying to search without vendor
            if (words.Length > 1 && model == null)
            {
                // The last try searches by the first word as the model with an empty vendor. In
                // the overload below this only returns an exact model match.
                model = SearchRoughByName(list, string.Empty, words[0]);
            }

            return model;
        }

        /// <summary>
        /// Finds quickly a camera model with the closest 'vendor' and 'model' fields to a required one.
        /// </summary>
        public static CameraModel SearchRoughByName(List<CameraModel> list, string vendor, string model)
        {
            if (list == null || vendor == null || model == null)
            {
                throw new ArgumentNullException();
            }

            // Both sides are normalized the same way, by PrepareForComparision, before
            // Kernel.CompareStrings scores them.
            vendor = PrepareForComparision(vendor);
            model = PrepareForComparision(model);

            // select camera model, which contains similar model name to the required one.
            CameraModel modelFound = null;
            var maxVendorLen = 0;
            var maxModelLen = 0;
            foreach (var item in list)
            {
                var itemVendorPrep = PrepareForComparision(item.Vendor);
                var itemModelPrep = PrepareForComparision(item.Model);

                var currentVendorLen = Kernel.CompareStrings(vendor, itemVendorPrep);
                var currentModelLen = Kernel.CompareStrings(model, itemModelPrep);

                // Candidates whose normalized vendor or model differs from the query by more than
                // 10% of the query length are dropped. An empty vendor query leaves the vendor
                // unchecked.
                if (!CheckDiff(vendor, model, item, currentVendorLen, currentModelLen))
                {
                    continue;
                }

                // A higher vendor score takes priority. Model scores are compared only between
                // models from the vendor already picked.
                if (currentVendorLen > maxVendorLen)
                {
                    maxVendorLen = currentVendorLen;
                    maxModelLen = currentModelLen;
                    modelFound = item;
                }
                else if (modelFound != null && modelFound.Vendor == item.Vendor)
                {
                    if (currentModelLen > maxModelLen)
                    {
                        modelFound = item;
                        maxModelLen = currentModelLen;
                    }
                }
                else if (string.IsNullOrEmpty(vendor) && itemModelPrep == model)
                {
                    // camera model is found without vendor to search and model is completely matches
                    return item;
                }
            }

            return modelFound;
        }

        /// <summary>
        /// Check that difference for current value is less or equal to 10%
        /// </summary>
        private static bool CheckDiff(string vendor, string model, CameraModel current, int currentVendorLen, int currentModelLen)
        {
            // Measures the unmatched part of the candidate relative to the query length. For
            // example, with candidate vendor length 10, a score of 9 and a query length of 10, the
            // result is 0.1, which passes.
            var varDiff = vendor.Length == 0 ? 0 : (double)(PrepareForComparision(current.Vendor).Length - currentVendorLen) / vendor.Length;
            var modelDiff = (double)(PrepareForComparision(current.Model).Length - currentModelLen) / model.Length;
            return varDiff <= 0.1 && modelDiff <= 0.1;
        }

        /// <summary>
        /// Leaves only numbers or latin chars. Converts to low case, removes the 'x' and 'X' symbols from the end of the string.
        /// </summary>
        private static string PrepareForComparision(string value)
        {
            var result = string.Empty;
            // Lowering with the invariant culture avoids culture-specific case mapping. After this
            // only a to z and 0 to 9 survive; spaces, punctuation and other letters are dropped.
            value = value.ToLower(CultureInfo.InvariantCulture);
            for (var i = 0; i < value.Length; i++)
            {
                var ch = value[i];
                if ((ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9'))
                {
                    result += ch.ToString();
                }
            }

            // Trailing 'x' characters are stripped, so "axis" and "axi" normalize to the same
            // string.
            return result.TrimEnd('x', 'X');
        }
    }
}
