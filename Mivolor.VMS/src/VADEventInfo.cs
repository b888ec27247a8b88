/*
 * Event raised for a card reading on a VAD device, holding the card, device, zone, time and
 * direction, plus an optional snapshot of the device's aggregated readings. The copy constructor
 * clones that snapshot when present, so a copy does not share it with its source.
 */
using System;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	[Serializable]
	public class VADEventInfo : CameraEventInfo
	{
		#region Properties
		public Guid DeviceID { get; set; }

		public Guid ZoneID { get; set; }

		public DateTime Time { get; set; }

		public int CardID { get; set; }

		public VADEventType Type { get; set; }

		public VADExDeviceInfo DeviceInfo { get; set; }
		#endregion Properties

		#region Constructors
		public VADEventInfo()
		{
		}

		public VADEventInfo(VADEventInfo ei)
			: base(ei)
		{
			DeviceID = ei.DeviceID;
			ZoneID = ei.ZoneID;
			Time = ei.Time;
			CardID = ei.CardID;
			Type = ei.Type;

			DeviceInfo = (ei.DeviceInfo != null) ? (VADExDeviceInfo)ei.DeviceInfo.Clone() : null;
		}
		#endregion Constructors

		#region CameraEventInfo override
		public override string GetShortUserDescription()
		{
			return Type.ToUserString();
		}

		public override string GetLongUserDescription()
		{
			return string.Format(Resources.VADEventInfo_LongDescX1, CardID.ToString());
		}

		public override string GetCsvDescription()
		{
			// Time is written as year-month-day, a literal T, then hours, minutes, seconds and
			// milliseconds on a 24-hour clock.
			return "CardID=" + CardID + ";RealTime=" + Time.ToString("yyyy-MM-ddTHH:mm:ss.fff") + ";Type=" + Type;
		}

		public override object Clone()
		{
			return new VADEventInfo(this);
		}
		#endregion CameraEventInfo override
	}
}
