/*
 * Defines the kinds of neural-network analytics events, converts them to and from localized
 * resource text, and carries one such event as a CameraEventInfo. An event records its type, the
 * detected blob, the zone index and outline, a time and an optional video frame, and it exposes
 * the object type through the blob. Through IBestFramesInfo the frame is handled apart from the
 * other data, so an event can be cloned with or without its frame and have a frame attached later.
 */
using System;
using System.Drawing;

namespace Mivolor.VMS
{
    [Serializable]
    public enum NNEventType
    {
        LineCross,

        ZoneMovement,

        ZoneLongStay,

        FireDetected,

        SmokeDetected,

        ZoneEntrance,

        ZoneExit,

        StaffZoneActive,

        StaffZoneInactive
    }

    public static class NNEventTypeExtension
    {
        /// <summary>
        /// Maps each enum member to its resource text; a value outside the declared members, such
        /// as a cast integer, yields "?".
        /// </summary>
        public static string ToUserString(this NNEventType type)
        {
            switch (type)
            {
                case NNEventType.LineCross: return Properties.Resources.NNEventType_LineCross;
                case NNEventType.ZoneMovement: return Properties.Resources.NNEventType_ZoneMovement;
                case NNEventType.ZoneLongStay: return Properties.Resources.NNEventType_ZoneLongStay;
                case NNEventType.FireDetected: return Properties.Resources.NNEventType_FireDetected;
                case NNEventType.SmokeDetected: return Properties.Resources.NNEventType_SmokeDetected;
                case NNEventType.ZoneEntrance: return Properties.Resources.NNEVentType_ZoneEntrance;
                case NNEventType.ZoneExit: return Properties.Resources.NNEVentType_ZoneExit;
                case NNEventType.StaffZoneActive: return Properties.Resources.NNEventType_StaffZoneActive;
                case NNEventType.StaffZoneInactive: return Properties.Resources.NNEventType_StaffZoneInactive;
            }
            return "?";
        }

        /// <summary>
        /// Reverse lookup by exact match against the same resource strings. ZoneLongStay has no
        /// test of its own: it is returned for its own text and for any unmatched string, null
        /// included.
        /// </summary>
        public static NNEventType FromUserString(string userString)
        {
            if (userString == Properties.Resources.NNEventType_LineCross) return NNEventType.LineCross;
            if (userString == Properties.Resources.NNEventType_ZoneMovement) return NNEventType.ZoneMovement;
            if (userString == Properties.Resources.NNEventType_FireDetected) return NNEventType.FireDetected;
            if (userString == Properties.Resources.NNEventType_SmokeDetected) return NNEventType.SmokeDetected;
            if (userString == Properties.Resources.NNEVentType_ZoneEntrance) return NNEventType.ZoneEntrance;
            if (userString == Properties.Resources.NNEVentType_ZoneExit) return NNEventType.ZoneExit;
            if (userString == Properties.Resources.NNEventType_StaffZoneActive) return NNEventType.StaffZoneActive;
            if (userString == Properties.Resources.NNEventType_StaffZoneInactive) return NNEventType.StaffZoneInactive;

            return NNEventType.ZoneLongStay;
        }
    }

    [Serializable]
    public class NNEventInfo : CameraEventInfo, IBestFramesInfo
    {
        private NNEventType _eventType;
        /// <summary>
        /// Set non-null here and kept non-null by the setter, which lets ObjectType read Blob.Type
        /// without a null check.
        /// </summary>
        private NNAnalyticsBlob _blob = new NNAnalyticsBlob();
        private int _zoneIndex;
        /// <summary>
        /// Starts as an empty array, and the setter keeps it non-null, so copying and comparing
        /// never meet null.
        /// </summary>
        private PointF[] _zonePoints = new PointF[0];

        public NNEventType EventType
        {
            get { return _eventType; }
            set { _eventType = value; }
        }

        public NNAnalyticsBlob Blob
        {
            get { return _blob; }
            set { _blob = value ?? new NNAnalyticsBlob(); }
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

        public DateTime Time { get; set; }

        public VideoFrame Frame { get; set; }

        public NNObjectType ObjectType { get { return Blob.Type; } }

        #region Interface
        public NNEventInfo()
        {

        }

        /// <summary>
        /// Blob is cloned and ZonePoints copied, but Frame is assigned as is; with suppressFrames
        /// true the copy has no frame, and CloneWithoutFrames relies on this.
        /// </summary>
        public NNEventInfo(NNEventInfo ei, bool suppressFrames = false) : base(ei)
        {
            EventType = ei.EventType;
            Blob = (NNAnalyticsBlob)ei.Blob.Clone();
            ZoneIndex = ei.ZoneIndex;
            ZonePoints = ei.ZonePoints.CreateItemsCopy();
            Time = ei.Time;
            if (!suppressFrames)
                Frame = ei.Frame;            
        }

        /// <summary>
        /// Fire, smoke and staff-zone events show only their type text; other events add the object
        /// type, lower-cased, in parentheses after the event text.
        /// </summary>
        public override string GetShortUserDescription()
        {
            if (EventType.In(NNEventType.FireDetected, 
                NNEventType.SmokeDetected,
                NNEventType.StaffZoneInactive, 
                NNEventType.StaffZoneActive))
                return EventType.ToUserString();

            return EventType.ToUserString() + " (" + ObjectType.ToUserString().ToLower() + ")";
        }

        public override string GetLongUserDescription()
        {
            // The format string takes three arguments in order: event text, zone index and object
            // type text.
            return string.Format(Properties.Resources.NNEventInfo_LongDescX3, EventType.ToUserString(), ZoneIndex, ObjectType.ToUserString());
        }

        public override string GetCsvDescription()
        {
            // Uses enum names rather than localized text, for example
            // EventType=LineCross;ZoneIndex=2;ObjectType= followed by the object type name.
            return "EventType=" + EventType.ToString() + ";ZoneIndex=" + ZoneIndex.ToString() + ";ObjectType=" + ObjectType.ToString();
        }

        public override object Clone()
        {
            return new NNEventInfo(this);
        }

        public CameraEventInfo CloneWithoutFrames()
        {
            return new NNEventInfo(this, true);
        }

        /// <summary>
        /// Returns null when there is no frame, so passing that result to SetFrames clears the
        /// frame.
        /// </summary>
        public CameraEventInfoFrames GetFrames()
        {
            if (Frame == null)
                return null;

            return new CameraEventInfoFrames(Frame);
        }

        public void SetFrames(CameraEventInfoFrames info)
        {
            Frame = (info != null) ? info.Frame : null;
        }

        /// <summary>
        /// Time and base-class state are not compared, and Frame is compared with object.Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            if (obj == null || GetType() != obj.GetType()) return false;
            var other = (NNEventInfo)obj;

            return EventType == other.EventType &&
                Equals(Blob, other.Blob) &&
                ZoneIndex == other.ZoneIndex &&
                ZonePoints.AreItemsEqual(other.ZonePoints) &&
                Equals(Frame, other.Frame);
        }

        /// <summary>
        /// Equal events share an EventType, so this hash is consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return EventType.GetHashCode();
        }
        #endregion
    }
}
