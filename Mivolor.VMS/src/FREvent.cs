/*
 * Defines the payload of a face-recognition camera event and the set of filters used to search
 * such events. FREventInfo carries the face box, the matched person IDs, the face attributes and
 * the image data. Through IBestFramesInfo it can be cloned without its frame, and the frame can be
 * taken out and put back with GetFrames and SetFrames. The event renders itself as user text and
 * as a semicolon-separated key=value line. FREventSearchParams adds face-attribute filters to the
 * base search parameters. AreExtendedParamsEmpty reports whether any of those filters is set.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Mivolor.VMS
{
    [Serializable]
    public class FREventInfo : CameraEventInfo, IBestFramesInfo
    {
        #region Params

        public DateTime Time { get; set; }

        public RectangleF Rect { get; set; }

        public Guid PersonID { get; set; }

        public Guid InternalID { get; set; }

        public Guid FaceID { get; set; }

        public FRPassage Passage { get; set; }

        public float Factor { get; set; }

        public byte[] DescriptorData { get; set; }

        public VideoFrame Frame { get; set; }
        public byte[] FaceJpegData { get; set; }

        public float Age { get; set; }
        public FRGender Gender { get; set; }
        public FREthnicity Ethnicity { get; set; }

        public FREventState State { get; set; }

        public string RequestID
        {
            get { return _requestId; }
            // The setter stores an empty string for null, and OnDeserialized does the same, so
            // RequestID is never null after either path.
            set { _requestId = value != null ? value : string.Empty; }
        }

        public float Temperature { get; set; }

        public FRMask Mask { get; set; }

        public float? LivenessFactor { get; set; }

        //return true if person can be identified
        public bool IsRecognized { get { return PersonID != Guid.Empty; } }

        #endregion

        #region Construction

        public FREventInfo()
        {
        }

        /// <summary>
        /// Both byte arrays are copied into new arrays, so the copy shares no DescriptorData or
        /// FaceJpegData buffer with the source. Frame is shared by reference, or left null when
        /// suppressFrames is true.
        /// </summary>
        public FREventInfo(FREventInfo ei, bool suppressFrames = false)
            : base(ei)
        {
            this.Time = ei.Time;
            this.Rect = ei.Rect;
            this.PersonID = ei.PersonID;
            this.FaceID = ei.FaceID;
            this.InternalID = ei.InternalID;
            this.Passage = ei.Passage;
            this.Factor = ei.Factor;
            this.Age = ei.Age;
            this.Gender = ei.Gender;
            this.Ethnicity = ei.Ethnicity;
            this.State = ei.State;
            this.RequestID = ei.RequestID;
            this.Temperature = ei.Temperature;
            this.Mask = ei.Mask;
            this.LivenessFactor = ei.LivenessFactor;
            if (ei.DescriptorData != null)
            {
                this.DescriptorData = new byte[ei.DescriptorData.Length];
                ei.DescriptorData.CopyTo(this.DescriptorData, 0);
            }
            if (ei.FaceJpegData != null)
            {
                this.FaceJpegData = new byte[ei.FaceJpegData.Length];
                ei.FaceJpegData.CopyTo(this.FaceJpegData, 0);
            }

            if (!suppressFrames)
                this.Frame = ei.Frame;
        }

        #endregion

        #region CameraEvent

        public override string GetShortUserDescription()
        {
            return string.Empty;
        }

        public override string GetLongUserDescription()
        {
            // Fills the resource format with '+' or '-' for IsRecognized and with the passage's
            // user string.
            return String.Format(Properties.Resources.FREventInfo_LongDescX2,
                IsRecognized ? "+" : "-", 
                Passage.ToUserString());
        }

        public override string GetCsvDescription()
        {
            // Time uses a fixed pattern with milliseconds and no time-zone suffix. Factor,
            // Temperature and LivenessFactor use two decimals in the invariant culture, while Age
            // and the enums use their default ToString. A null LivenessFactor leaves its value
            // empty, as in ';LivenessFactor=;IsRecognized=false'.
            return "RealTime=" + Time.ToString("yyyy-MM-ddTHH:mm:ss.fff") +
                ";PersonID=" + PersonID.ToString() +
                ";InternalID=" + InternalID.ToString() +
                ";FaceID=" + FaceID.ToString() +
                ";Passage=" + Passage.ToString() +
                ";Factor=" + Factor.ToString("f2", System.Globalization.CultureInfo.InvariantCulture) +
                ";Age=" + Age.ToString() +
                ";Gender=" + Gender.ToString() +
                ";Ethnicity=" + Ethnicity.ToString() +
                ";State=" + State.ToString() +
                ";RequestID=" + RequestID +
                ";Temperature=" + Temperature.ToString("f2", System.Globalization.CultureInfo.InvariantCulture) +
                ";Mask=" + Mask.ToString() +
                ";LivenessFactor=" + (LivenessFactor.HasValue ? LivenessFactor.Value.ToString("f2", System.Globalization.CultureInfo.InvariantCulture) : string.Empty) +
                ";IsRecognized=" + (IsRecognized ? "true" : "false");
        }

        #endregion

        #region BaseObject

        public override object Clone()
        {
            return new FREventInfo(this);
        }

        #endregion

        #region IBestFramesEvent

        public CameraEventInfo CloneWithoutFrames()
        {
            // Goes through the suppressFrames path: the result has a null Frame but still gets its
            // own copies of the byte arrays.
            return new FREventInfo(this, true);
        }

        public CameraEventInfoFrames GetFrames()
        {
            // Returns null rather than an empty container when no frame is set. SetFrames(null)
            // brings back that state.
            if (this.Frame == null)
                return null;
            return new CameraEventInfoFrames(this.Frame);
        }

        public void SetFrames(CameraEventInfoFrames info)
        {
            this.Frame = info != null ? info.Frame : null;
        }

        #endregion

        #region Serialization

        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // Deserialization skips initializers and setters, so a stream without _requestId would
            // leave it null.
            if (_requestId == null)
                _requestId = string.Empty;
        }

        #endregion

        private string _requestId = string.Empty;
    }


    #region FREventSearchParams

    [Serializable]
    public class FREventSearchParams : CameraEventSearchParams
    {
        #region Extended params (face attributes)

        public string PersonFullName
        {
            get { return _personFullName; }
            // Null becomes an empty string, which AreExtendedParamsEmpty treats as unset. The
            // other string properties here follow the same rule.
            set { _personFullName = value != null ? value : string.Empty; }
        }

        public string PersonDescription
        {
            get { return _personDescription; }
            set { _personDescription = value != null ? value : string.Empty; }
        }

        public bool? IsRecognized { get; set; }
        public FRPassage? Passage { get; set; }
        public FRGender? Gender { get; set; }
        public FRMask? Mask { get; set; }
        public FREventState? State { get; set; }
        public List<Guid> GroupIDs
        {
            get { return _groupIds; }
            set { _groupIds = value != null ? value : new List<Guid>(); }
        }
        /// <summary>
        /// AreExtendedParamsEmpty counts only a null AgeRange as unset.
        /// </summary>
        public Range<int> AgeRange { get; set; }
        public List<byte[]> FaceDescriptors
        {
            get { return _faceDescriptors; }
            set { _faceDescriptors = value != null ? value : new List<byte[]>(); }
        }

        public int FaceMatchPrecision { get; set; }

        public string ExtendedValue
        {
            get { return _extendedValue; }
            set { _extendedValue = value != null ? value : string.Empty; }
        }

        /// <summary>
        /// Both flags are true exactly when the matching list is empty; the setters ensure the
        /// lists are never null.
        /// </summary>
        public bool AllGroups { get { return GroupIDs.Count == 0; } }
        public bool AllFaceDescriptors { get { return FaceDescriptors.Count == 0; } }

        private List<Guid> _groupIds = new List<Guid>();
        private string _personFullName = string.Empty;
        private string _extendedValue = string.Empty;
        private string _personDescription = string.Empty;
        private List<byte[]> _faceDescriptors = new List<byte[]>();

        #endregion

        public FREventSearchParams()
        {
        }

        public FREventSearchParams(FREventSearchParams searchParams)
            : base(searchParams)
        {
            // GroupIDs and FaceDescriptors go through CreateItemsCopy and CloneAllItems. AgeRange
            // is cloned only when present, so a null range stays null.
            this.PersonFullName = searchParams.PersonFullName;
            this.PersonDescription = searchParams.PersonDescription;
            this.IsRecognized = searchParams.IsRecognized;
            this.Passage = searchParams.Passage;
            this.Gender = searchParams.Gender;
            this.Mask = searchParams.Mask;
            this.State = searchParams.State;
            this.GroupIDs = searchParams.GroupIDs.CreateItemsCopy();
            this.AgeRange = searchParams.AgeRange != null ? (Range<int>)searchParams.AgeRange.Clone() : null;
            this.FaceDescriptors = searchParams.FaceDescriptors.CloneAllItems();
            this.FaceMatchPrecision = searchParams.FaceMatchPrecision;
            this.ExtendedValue = searchParams.ExtendedValue;
        }

        #region BaseObject

        public override object Clone()
        {
            return new FREventSearchParams(this);
        }

        #endregion

        #region Utility

        //check if any extended(i.e that correspond to face attributes of person) params are set
        public bool AreExtendedParamsEmpty()
        {
            // Strings count as unset when null or empty, nullables when they have no value,
            // AgeRange when null, and lists when empty. Any one set filter makes the result false.
            return
                AllGroups &&
                string.IsNullOrEmpty(PersonFullName) &&
                string.IsNullOrEmpty(PersonDescription) &&
                !IsRecognized.HasValue &&
                !Passage.HasValue &&
                !Gender.HasValue &&
                !Mask.HasValue &&
                !State.HasValue &&
                AgeRange == null &&
                AllFaceDescriptors &&
                string.IsNullOrEmpty(ExtendedValue);
        }

        #endregion

        #region Serialization

        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // Only these two fields are repaired. The rest are taken as the stream stored them.
            if (_faceDescriptors == null)
                _faceDescriptors = new List<byte[]>();
            if (_extendedValue == null)
                _extendedValue = string.Empty;
        }

        #endregion
    }

    #endregion
}
