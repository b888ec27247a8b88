/*
 * Stores the server-side face-recognition settings of one camera and reports a fixed module
 * identity, event type and alarm level. Numeric settings pass through LimitToRange in their
 * setters. The copy constructor assigns through those same setters, so copies go through the same
 * bounds. Equals compares every setting plus the base state, while the hash uses only the constant
 * module ID. Static helpers list the selectable image sizes and unpack a 16-bit license value into
 * typed license counts. A deserialization hook replaces zero values with the defaults from the
 * field initializers.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
    [Serializable]
    public class FRCameraModule : CameraModule
    {
        /// <summary>
        /// Every instance reports the same static ModuleID.
        /// </summary>
        public override Guid ID
        {
            get { return ModuleID; }
        }

        public static readonly Guid ModuleID = new Guid("{EE272D1D-B29A-4EA3-84EB-6E62B45519AB}");

        public static string ModuleName
        {
            get { return Properties.Resources.FR_ModuleName; }
        }

        public override bool IsServerAnalytics
        {
            get { return true; }
        }

        public override bool IsIndexable
        {
            get { return true; }
        }

        public const int DefaultMaxImageWidth = 1280;
        public const FRDetectorAlgorithm DefaultDetectorAlgorithm = FRDetectorAlgorithm.Alg1;
        public const FRMatcherAlgorithm DefaultMatcherAlgorithm = FRMatcherAlgorithm.Alg2;

        /// <summary>
        /// ProcessName and TcpPort are mutable static fields, so any change applies to all
        /// instances.
        /// </summary>
        public static string ProcessName = "FRModule";
        public static int TcpPort = 22123;

        public FRLicenseType LicenseType
        {
            get { return _licenseType; }
            set { _licenseType = value; }
        }

        public int DetectPrecision
        {
            get { return _detectPrecision; }
            // The value passes through LimitToRange with bounds 1 and 100. The other numeric
            // settings below follow the same pattern with their own bounds.
            set { _detectPrecision = value.LimitToRange(1, 100); }
        }

        public int DetectPeriodMs
        {
            get { return _detectPeriodMs; }
            set { _detectPeriodMs = value.LimitToRange(40, 2000); }
        }

        public FRDetectorAlgorithm DetectorAlgorithm
        {
            get { return _detectorAlgorithm; }
            set { _detectorAlgorithm = value; }
        }

        public int MatchPrecision
        {
            get { return _matchPrecision; }
            set { _matchPrecision = value.LimitToRange(1, 100); }
        }

        public FRMatcherAlgorithm MatcherAlgorithm
        {
            get { return _matcherArgorithm; }
            set { _matcherArgorithm = value; }
        }

        public bool MatchAgainUnrecognized { get; set; }

        public int FaceQuality
        {
            get { return _faceQuality; }
            set { _faceQuality = value.LimitToRange(1, 100); }
        }

        public int MinFaceSize
        {
            get { return _minFaceSize; }
            set { _minFaceSize = value.LimitToRange(1, 100); }
        }

        public int MaxFaceSize
        {
            get { return _maxFaceSize; }
            set { _maxFaceSize = value.LimitToRange(1, 100); }
        }

        public RectangleF ProcessArea
        {
            get { return _processArea; }
            set { _processArea = value; }
        }

        public int ThreadCount
        {
            get { return _threadCount; }
            set { _threadCount = value.LimitToRange(1, 4); }
        }

        public int MaxImageWidth
        {
            get { return _maxImageWidth; }
            // The lower bound of 0 matches the 0 by 0 entry at the end of
            // GetSupportedMaxImageSizes.
            set { _maxImageWidth = value.LimitToRange(0, 1920); }
        }

        public int TrackLifeTimeSec
        {
            get { return _trackLifeTimeSec; }
            set { _trackLifeTimeSec = value.LimitToRange(1, 300); }
        }

        public int TrackPrecision
        {
            get { return _trackPrecision; }
            set { _trackPrecision = value.LimitToRange(1, 100); }
        }

        public int DecisionTimeMs
        {
            get { return _decisionTimeMs; }
            set { _decisionTimeMs = value.LimitToRange(100, 30000); }
        }

        public bool DetectDemographics { get; set; }

        public bool DetectUniqueness { get; set; }

        public bool DetectMask { get; set; }

        public bool DetectLiveness { get; set; }

        public bool WorkTime {get;set;}

        public bool IsExit {get;set;}

        public bool AutoCreateCards {get;set;}

        public int ReentryPeriodHs
        {
            get { return _reentryPeriodHs; }
            set { _reentryPeriodHs = value.LimitToRange(1, 10000); }
        }

        public bool RunOnDemand { get; set; }
        public bool ExcludeEmployees { get; set; }
        public Guid PPECameraID { get; set; }

        public FRCameraModule()
        {
            // AutoAlarm is switched on here. Every other default comes from the field
            // initializers.
            AutoAlarm = true;
        }

        public FRCameraModule(FRCameraModule module)
            : base(module)
        {
            // _version has no property, so it is copied as a field. The remaining values go back
            // through the setters and pass LimitToRange again.
            _version = module._version;
            LicenseType = module.LicenseType;
            DetectPrecision = module.DetectPrecision;
            DetectPeriodMs = module.DetectPeriodMs;
            DetectorAlgorithm = module.DetectorAlgorithm;
            MatchPrecision = module.MatchPrecision;
            MatcherAlgorithm = module.MatcherAlgorithm;
            MatchAgainUnrecognized = module.MatchAgainUnrecognized;
            FaceQuality = module.FaceQuality;
            MinFaceSize = module.MinFaceSize;
            MaxFaceSize = module.MaxFaceSize;
            ProcessArea = module.ProcessArea;
            ThreadCount = module.ThreadCount;
            MaxImageWidth = module.MaxImageWidth;
            TrackLifeTimeSec = module.TrackLifeTimeSec;
            TrackPrecision = module.TrackPrecision;
            DecisionTimeMs = module.DecisionTimeMs;
            DetectDemographics = module.DetectDemographics;
            DetectUniqueness = module.DetectUniqueness;
            DetectMask = module.DetectMask;
            DetectLiveness = module.DetectLiveness;
            WorkTime = module.WorkTime;
            IsExit = module.IsExit;
            AutoCreateCards = module.AutoCreateCards;
            ReentryPeriodHs = module.ReentryPeriodHs;
            RunOnDemand = module.RunOnDemand;
            ExcludeEmployees = module.ExcludeEmployees;
            PPECameraID = module.PPECameraID;
        }

        #region BaseObject

        public override object Clone()
        {
            return new FRCameraModule(this);
        }

        public override bool Equals(object obj)
        {
            // Because of the 'as' cast, a null or foreign-type argument returns false before
            // base.Equals runs. ProcessArea uses RectangleF equality, which compares all four
            // components.
            var other = obj as FRCameraModule;
            return
                other != null &&
                base.Equals(other) && 
                _version == other._version &&
                LicenseType == other.LicenseType &&
                DetectPrecision == other.DetectPrecision &&
                DetectPeriodMs == other.DetectPeriodMs &&
                DetectorAlgorithm == other.DetectorAlgorithm &&
                MatchPrecision == other.MatchPrecision &&
                MatcherAlgorithm == other.MatcherAlgorithm &&
                MatchAgainUnrecognized == other.MatchAgainUnrecognized &&
                FaceQuality == other.FaceQuality &&
                MinFaceSize == other.MinFaceSize &&
                MaxFaceSize == other.MaxFaceSize &&
                ProcessArea == other.ProcessArea &&
                ThreadCount == other.ThreadCount &&
                MaxImageWidth == other.MaxImageWidth &&
                TrackLifeTimeSec == other.TrackLifeTimeSec &&
                TrackPrecision == other.TrackPrecision &&
                DecisionTimeMs == other.DecisionTimeMs &&
                DetectDemographics == other.DetectDemographics &&
                DetectUniqueness == other.DetectUniqueness &&
                DetectMask == other.DetectMask &&
                DetectLiveness == other.DetectLiveness &&
                WorkTime == other.WorkTime &&
                IsExit == other.IsExit &&
                AutoCreateCards == other.AutoCreateCards &&
                ReentryPeriodHs == other.ReentryPeriodHs &&
                RunOnDemand == other.RunOnDemand &&
                ExcludeEmployees == other.ExcludeEmployees &&
                PPECameraID == other.PPECameraID;
        }

        public override int GetHashCode()
        {
            // ID always returns ModuleID, so every instance has the same hash, consistent with
            // Equals.
            return ID.GetHashCode();
        }

        #endregion

        #region CameraModule

        public override CameraAlarmLevel GetAlarmLevel(CameraEventInfo info)
        {
            // Every event from this module is a notification, whatever the info contains.
            return CameraAlarmLevel.Notification;
        }

        public override CameraEventType? GetEventType()
        {
            return CameraEventType.FaceRecognition;
        }

        public override string GetModuleName()
        {
            return ModuleName;
        }

        #endregion

        #region Utility

        public static List<Size> GetSupportedMaxImageSizes()
        {
            // Widths and heights are paired by index. For example, index 3 gives
            // DefaultMaxImageWidth (1280) by 720, and the last pair is 0 by 0.
            int[] widths = { 800, 960, 1024, FRCameraModule.DefaultMaxImageWidth, 1600, 1920, 0 };
            int[] heights = { 600, 540, 768, 720, 1200, 1080, 0 };
            var sizes = new List<Size>();
            // Iterating to the shorter array length yields seven sizes from these two
            // seven-element arrays.
            for (int i = 0; i < Math.Min(widths.Length, heights.Length); i++)
                sizes.Add(new Size(widths[i], heights[i]));
            return sizes;
        }

        /// <summary>
        /// OnDeserialized treats a value of 0 here as a stream without it, and in that case also
        /// resets the license type.
        /// </summary>
        private int _version = 1;

        private int _detectPrecision = 80;
        private int _matchPrecision = 80;
        private int _faceQuality = 60;
        private int _minFaceSize = 5;
        private int _maxFaceSize = 80;
        private RectangleF _processArea = new RectangleF(0, 0, 100, 100);
        private int _threadCount = 1;
        private int _trackLifeTimeSec = 10;
        private int _trackPrecision = 80;
        private int _maxImageWidth = DefaultMaxImageWidth;
        private int _detectPeriodMs = 250;
        private int _decisionTimeMs = 750;
        private FRLicenseType _licenseType = FRLicenseType.Recognition;
        private FRDetectorAlgorithm _detectorAlgorithm = DefaultDetectorAlgorithm;
        private FRMatcherAlgorithm _matcherArgorithm = DefaultMatcherAlgorithm;
        private int _reentryPeriodHs = 12;

        /// <summary>
        /// Each byte holds a 3-bit type in bits 5 to 7 and a 5-bit count in bits 0 to 4; the low
        /// byte is lic0. Example: 0x2345 gives a low byte of type 2 with count 5 and a high byte of
        /// type 1 with count 3, so two descriptors result. A high-byte type of 7 instead turns its
        /// count into the upper bits of the low count. For 0xE245 the high byte is type 7 with
        /// count 2, so cnt0 becomes 5 + (2 &lt;&lt; 5) = 69 in a single descriptor.
        /// </summary>
        public static FRLicenseInfo UnpackLicense(ushort licensePacked)
        {
            byte lic0 = (byte)(licensePacked & 0xFF);
            byte lic1 = (byte)((licensePacked >> 8) & 0xFF);

            int type0 = (lic0 >> 5) & 0x7;
            int cnt0 = lic0 & 0x1F;
            int type1 = (lic1 >> 5) & 0x7;
            int cnt1 = lic1 & 0x1F;

            if (type1 == 7)
            {
                cnt0 += (cnt1 << 5);
                cnt1 = 0;
                type1 = type0;
            }

            var descList = new List<FRLicenseDesc>();
            // Two halves with the same type and positive counts merge into one descriptor. For
            // example, 0x2325 has type 1 in both bytes with counts 5 and 3, giving one type-1
            // descriptor with count 8. After the type-7 branch cnt1 is 0, so that case skips this
            // merge.
            if (cnt0 > 0 && cnt1 > 0 && type0 == type1)
            {
                descList.Add(new FRLicenseDesc((FRLicenseType)type0, cnt0 + cnt1));
            }
            else
            {
                // A half with count 0 adds no descriptor, so a zero input yields an empty list.
                if (cnt0 > 0)
                    descList.Add(new FRLicenseDesc((FRLicenseType)type0, cnt0));
                if (cnt1 > 0)
                    descList.Add(new FRLicenseDesc((FRLicenseType)type1, cnt1));
            }

            return new FRLicenseInfo(descList);
        }

        public static int GetTotalLicenseCount(ushort licensePacked)
        {
            // Unpacks first, so the total comes from the same descriptors that UnpackLicense
            // builds.
            return UnpackLicense(licensePacked).GetTotalCount();
        }

        #endregion

        #region Serialization

        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // Serialization bypasses initializers and setters, so a field missing from the stream
            // holds 0. These checks restore the initializer defaults for the settings whose lower
            // bound excludes 0.
            if (_threadCount == 0)
            {
                _threadCount = 1;
            }
            if (_reentryPeriodHs == 0)
            {
                _reentryPeriodHs = 12;
            }
            if (_version == 0)
            {
                _version = 1;
                _licenseType = FRLicenseType.Recognition;
            }
            if (_decisionTimeMs == 0)
            {
                _decisionTimeMs = 750;
            }
        }

        #endregion
    }
}
