/*
 * Describes a tracking analytics event: a line crossing, movement in a zone or a long stay in a
 * zone, with the tracked blob and the zone's index and outline. The extension class maps the three
 * kinds to localized resource strings and back. TrackEventInfo keeps Blob and ZonePoints non-null
 * from construction on, which lets its copy constructor clone them without null checks.
 */
using System;
using System.Drawing;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	public enum TrackEventType
	{
		LineCross,
		ZoneMovement,
		ZoneLongStay
	}

	public static class TrackEventTypeExtension
	{
		public static string ToUserString(this TrackEventType type)
		{
			switch (type)
			{
				case TrackEventType.LineCross:
					return Resources.TrackEventType_LineCross;

				case TrackEventType.ZoneMovement:
					return Resources.TrackEventType_ZoneMovement;

				// Every value other than the first two, including undefined numeric ones, shows as
				// the long-stay text.
				default:
					return Resources.TrackEventType_ZoneLongStay;
			}
		}

		public static TrackEventType FromUserString(string userString)
		{
			if (userString == Resources.TrackEventType_LineCross)
			{
				return TrackEventType.LineCross;
			}

			if (userString == Resources.TrackEventType_ZoneMovement)
			{
				return TrackEventType.ZoneMovement;
			}

			// Any string matching neither resource, including null or empty, maps to ZoneLongStay
			// instead of failing.
			return TrackEventType.ZoneLongStay;
		}
	}

	[Serializable]
	public class TrackEventInfo : CameraEventInfo
	{
		public TrackEventType EventType
		{
			get { return _eventType; }
			set { _eventType = value; }
		}

		public VideoAnalyticsBlob Blob
		{
			get { return _blob; }
			set { _blob = value ?? new VideoAnalyticsBlob(); }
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

		public TrackEventInfo()
		{
		}

		public TrackEventInfo(TrackEventInfo ei)
			: base(ei)
		{
			EventType = ei.EventType;
			Blob = (VideoAnalyticsBlob)ei.Blob.Clone();
			ZoneIndex = ei.ZoneIndex;
			ZonePoints = ei.ZonePoints.CreateItemsCopy();
		}

		public override string GetShortUserDescription()
		{
			return EventType.ToUserString();
		}

		public override string GetLongUserDescription()
		{
			return EventType.ToUserString();
		}

		public override string GetCsvDescription()
		{
			return "EventType=" + EventType + ";ZoneIndex=" + ZoneIndex;
		}

		public override object Clone()
		{
			return new TrackEventInfo(this);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// Requires the exact same runtime type, so a derived event never equals a plain
			// TrackEventInfo.
			if ((obj == null) || (GetType() != obj.GetType()))
			{
				return false;
			}

			// The static object.Equals call settles the reference and null cases before handing
			// off to the blob's own Equals.
			var refTrackEventInfo = (TrackEventInfo)obj;
			return (
					(EventType == refTrackEventInfo.EventType) &&
					Equals(Blob, refTrackEventInfo.Blob) &&
					(ZoneIndex == refTrackEventInfo.ZoneIndex) &&
					ZonePoints.AreItemsEqual(refTrackEventInfo.ZonePoints));
		}

		public override int GetHashCode()
		{
			return EventType.GetHashCode();
		}

		private TrackEventType _eventType;
		private int _zoneIndex;
		private VideoAnalyticsBlob _blob = new VideoAnalyticsBlob();
		private PointF[] _zonePoints = new PointF[0];
	}
}
