/*
 * Carries an event reported by external analytics: a type label, short and long texts, an optional
 * rectangle, a blob text, a zone, a time and an optional video frame. The string properties never
 * hold null, because each setter substitutes an empty string. OnDeserialized restores that rule
 * when the serialized data lacks those fields, seeding both descriptions from _description. The
 * copy constructor clones the zone and assigns the frame directly, or skips the frame when
 * suppressFrames is set; that flag is the only difference between Clone and CloneWithoutFrames.
 * GetFrames and SetFrames move the frame in and out of a CameraEventInfoFrames wrapper for
 * IBestFramesInfo.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
    [Serializable]
    public class ExternalEventInfo : CameraEventInfo, IBestFramesInfo
    {
        private ExternalAnalyticsZone _zone;

        public string ExternalType
        {
            get
            {
                return _externalType;
            }
            set
            {
                _externalType = value ?? string.Empty;
            }
        }

        public string ShortDescription
        {
            get
            {
                return _shortDescription;
            }
            set
            {
                _shortDescription = value ?? string.Empty;
            }
        }

        public string LongDescription
        {
            get
            {
                return _longDescription;
            }
            set
            {
                _longDescription = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Null means no rectangle was supplied.
        /// </summary>
        public RectangleF? Rect { get; set; }

        public string BlobDescription
        {
            get
            {
                return _blobDescription;
            }
            set
            {
                _blobDescription = value ?? string.Empty;
            }
        }

        public ExternalAnalyticsZone Zone
        {
            get
            {
                return _zone;
            }
            set
            {
                _zone = value;
            }
        }

        public DateTime Time { get; set; }

        public VideoFrame Frame { get; set; }

        /// <summary>
        /// Nothing in this class assigns _description; it is read only in OnDeserialized, as the
        /// fallback for both descriptions.
        /// </summary>
        private string _description = string.Empty;
        private string _externalType = string.Empty;
        private string _shortDescription = string.Empty;
        private string _longDescription = string.Empty;
        private string _blobDescription = string.Empty;

        public ExternalEventInfo()
        {
        }

        /// <summary>
        /// Strings and Rect are copied as values. Frame is assigned directly rather than cloned, or
        /// left unset when suppressFrames is true.
        /// </summary>
        public ExternalEventInfo(ExternalEventInfo ei, bool suppressFrames = false)
            : base(ei)
        {
            ExternalType = ei.ExternalType;
            ShortDescription = ei.ShortDescription;
            LongDescription = ei.LongDescription;
            Rect = ei.Rect;
            BlobDescription = ei.BlobDescription;
            // A null zone stays null; otherwise the copy holds whatever
            // ExternalAnalyticsZone.Clone returns.
            Zone = ei.Zone != null ? (ExternalAnalyticsZone)ei.Zone.Clone() : null;
            Time = ei.Time;

            if (!suppressFrames)
            {
                Frame = ei.Frame;
            }
        }

        public override object Clone()
        {
            return new ExternalEventInfo(this);
        }

        public CameraEventInfo CloneWithoutFrames()
        {
            return new ExternalEventInfo(this, suppressFrames: true);
        }

        /// <summary>
        /// Compares all eight properties of this class and none of the base class. Rect uses
        /// nullable equality, so two null rectangles match. Zone and Frame go through
        /// object.Equals, so two nulls match there too. GetHashCode hashes only ExternalType, which
        /// equal objects share.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            ExternalEventInfo ei = (ExternalEventInfo)obj;

            return ExternalType == ei.ExternalType
                && ShortDescription == ei.ShortDescription
                && LongDescription == ei.LongDescription
                && Rect == ei.Rect
                && BlobDescription == ei.BlobDescription
                && Equals(Zone, ei.Zone)
                && Time == ei.Time
                && Equals(Frame, ei.Frame);
        }

        public override int GetHashCode()
        {
            return ExternalType.GetHashCode();
        }

        /// <summary>
        /// Falls back to whichever part is non-blank. For example, ExternalType "Motion" with
        /// ShortDescription "Door" gives "Motion. Door", while a blank ShortDescription gives just
        /// "Motion". If both are blank, ExternalType is returned even if it is whitespace.
        /// </summary>
        public override string GetShortUserDescription()
        {
            if (string.IsNullOrWhiteSpace(ShortDescription))
            {
                return ExternalType;
            }
            if (string.IsNullOrWhiteSpace(ExternalType))
            {
                return ShortDescription;
            }

            return String.Format("{0}. {1}", ExternalType, ShortDescription);
        }

        /// <summary>
        /// Same fallback as the short text, but the two parts are joined with a CR LF line break
        /// instead of ". ".
        /// </summary>
        public override string GetLongUserDescription()
        {
            if (string.IsNullOrWhiteSpace(LongDescription))
            {
                return ExternalType;
            }
            if (string.IsNullOrWhiteSpace(ExternalType))
            {
                return LongDescription;
            }

            return String.Format("{0}\r\n{1}", ExternalType, LongDescription);
        }

        public override string GetCsvDescription()
        {
            // Rect, BlobDescription, Zone and Time are left out, and the long text is labelled
            // Description. Values are inserted as they are, so a ';' inside them is not escaped.
            return "ExternalType=" + ExternalType + ";ShortDescription=" + ShortDescription + ";Description=" + LongDescription;
        }

        /// <summary>
        /// Returns null rather than an empty wrapper when no frame is held.
        /// </summary>
        public CameraEventInfoFrames GetFrames()
        {
            if (Frame == null)
            {
                return null;
            }
            return new CameraEventInfoFrames(Frame);
        }

        /// <summary>
        /// A null info clears Frame.
        /// </summary>
        public void SetFrames(CameraEventInfoFrames info)
        {
            Frame = info?.Frame;
        }

        /// <summary>
        /// Deserialization does not run field initializers, so any field missing from the stream
        /// arrives as null and is repaired here.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (_shortDescription == null)
            {
                _shortDescription = _description ?? string.Empty;
            }
            if (_longDescription == null)
            {
                _longDescription = _description ?? string.Empty;
            }
            if (_blobDescription == null)
            {
                _blobDescription = string.Empty;
            }
        }
    }
}
