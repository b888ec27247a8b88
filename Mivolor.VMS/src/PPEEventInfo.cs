/*
 * Carries one PPE analytics event: its type, the detected blob with its classifier result, the
 * zone index and points, a time, and an optional video frame. The copy constructor serves both
 * Clone and CloneWithoutFrames, and GetFrames and SetFrames move the frame in and out through
 * CameraEventInfoFrames. The description methods build short, long and CSV text from the event
 * type, the zone and the missing PPE types.
 */
using System;
using System.Text;
using System.Drawing;

namespace Mivolor.VMS
{
    [Serializable]
    public class PPEEventInfo : CameraEventInfo, IBestFramesInfo
    {
        PPEEventType _eventType;
        /// <summary>
        /// Blob and ZonePoints start as an empty blob and an empty array, and their setters replace
        /// null the same way. This lets the description and equality code dereference them
        /// directly.
        /// </summary>
        PPEBlob _blob = new PPEBlob();
        int _zoneIndex;
        PointF[] _zonePoints = new PointF[0];

        public PPEEventType EventType
        {
            get { return _eventType; }
            set { _eventType = value; }
        }

        public PPEBlob Blob
        {
            get { return _blob; }
            set { _blob = value ?? new PPEBlob(); }
        }

        public int ZoneIndex
        {
            get { return _zoneIndex; }
            set { _zoneIndex = value; }
        }

        public PointF[] ZonePoints
        {
            get { return _zonePoints; }
            set { _zonePoints = value ?? new PointF[0]; }
        }

        public DateTime Time
        {
            get;
            set;
        }

        public VideoFrame Frame
        {
            get;
            set;
        }

        public PPEEventInfo()
        {
        }

        /// <summary>
        /// The blob is cloned and the points go through CreateItemsCopy. Frame is assigned as is,
        /// not cloned, unless suppressFrames is true, in which case it stays null.
        /// </summary>
        public PPEEventInfo(PPEEventInfo ei, bool suppressFrames = false)
            : base(ei)
        {
            this.EventType = ei.EventType;
            this.Blob = (PPEBlob)ei.Blob.Clone();
            this.ZoneIndex = ei.ZoneIndex;
            this.ZonePoints = ei.ZonePoints.CreateItemsCopy();
            this.Time = ei.Time;
            if (suppressFrames == false) // Если требуется не копировать кадры.
                this.Frame = ei.Frame;
        }

        public override string GetShortUserDescription()
        {
            // Staff-zone events put the zone index and the lower-cased event name into a resource
            // format string. Other types show just the event name.
            if (this.EventType.In(PPEEventType.StaffZoneActive, PPEEventType.StaffZoneInactive))
                return string.Format(Properties.Resources.PPEEventInfo_TypeWithZoneX2, this.ZoneIndex, this.EventType.ToUserString().ToLower());
            else
                return this.EventType.ToUserString();
        }

        public override string GetLongUserDescription()
        {
            StringBuilder sb = new StringBuilder();
            if (this.EventType.In(PPEEventType.StaffZoneActive, PPEEventType.StaffZoneInactive))
            {
                sb.Append(string.Format(Properties.Resources.PPEEventInfo_TypeWithZoneX2, this.ZoneIndex, this.EventType.ToUserString().ToLower()));
            }
            else
            {
                sb.Append(this.EventType.ToUserString());
                // Only SafetyViolation events list missing types, and only when the blob's missing
                // list is non-empty. The list goes on a new line after the missing label, with
                // names joined by ", ".
                if (this.EventType == PPEEventType.SafetyViolation)
                {
                    if (this.Blob.ClassifierResult.MissingTypes.Count > 0)
                    {
                        sb.AppendLine();
                        sb.Append(Properties.Resources.PPEEventInfo_missing);
                        sb.Append(" ");
                        bool first = true;
                        foreach (PPEClassifierType type in this.Blob.ClassifierResult.MissingTypes)
                        {
                            if (first)
                                first = false;
                            else
                                sb.Append(", ");
                            sb.Append(type.ToUserString());
                        }
                    }
                }
            }
            return sb.ToString();
        }

        public override string GetCsvDescription()
        {
            // Produces text such as "EventType=SafetyViolation;ZoneIndex=2", using the enum name
            // rather than its display string.
            return
                "EventType=" + this.EventType.ToString() +
                ";ZoneIndex=" + this.ZoneIndex.ToString();
        }

        public override object Clone()
        {
            return new PPEEventInfo(this);
        }

        public CameraEventInfo CloneWithoutFrames()
        {
            return new PPEEventInfo(this, true);
        }

        public CameraEventInfoFrames GetFrames()
        {
            // A missing frame yields null rather than an empty container, and SetFrames(null)
            // clears Frame.
            return this.Frame == null ? null : new CameraEventInfoFrames(this.Frame);
        }

        public void SetFrames(CameraEventInfoFrames info)
        {
            this.Frame = info == null ? null : info.Frame;
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;
            if (obj == null || this.GetType() != obj.GetType())
                return false;
            PPEEventInfo info = (PPEEventInfo)obj;
            // Frame takes part in equality, so a copy made without frames is not equal to a source
            // that has a frame.
            return
                this.EventType == info.EventType &&
                object.Equals(this.Blob, info.Blob) &&
                this.ZoneIndex == info.ZoneIndex &&
                this.ZonePoints.AreItemsEqual(info.ZonePoints) &&
                object.Equals(this.Frame, info.Frame);
        }

        public override int GetHashCode()
        {
            // Hashing on EventType stays consistent with Equals, which requires equal event types.
            return this.EventType.GetHashCode();
        }
    }
}
