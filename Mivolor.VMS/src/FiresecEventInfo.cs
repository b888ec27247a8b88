/*
 * Details of a camera event of type FiresecEventInfo: event type, subsystem, zone, device and
 * source device, with text for display and CSV export. GetLongUserDescription builds a multi-line
 * text with English or Russian labels, chosen by GlobalAppConfig.IsRussianCulture.
 * GetCsvDescription builds one key=value line. Both skip optional fields that hold their empty
 * value. Clone goes through the copy constructor, which copies every field after the base copy.
 */
using System;
using System.Text;

namespace Mivolor.VMS
{
	[Serializable]
	public class FiresecEventInfo: CameraEventInfo
	{
		/// <summary>
		/// Time appears only in the CSV form, as RealTime, and not in the long description.
		/// </summary>
		public DateTime Time;
		public FiresecEventType EventType;
		public FiresecSubsystemType SubsystemType;
		public int ZoneID;
		public string ZoneDescription;
		public Guid DeviceID;
		public string DeviceDescription;
		public Guid DeviceSourceID;
		public string DeviceSourceDescription;

		public FiresecEventInfo()
		{
		}

		public FiresecEventInfo(FiresecEventInfo fei)
			: base(fei)
		{
			Time = fei.Time;
			EventType = fei.EventType;
			SubsystemType = fei.SubsystemType;
			ZoneID = fei.ZoneID;
			ZoneDescription = fei.ZoneDescription;
			DeviceID = fei.DeviceID;
			DeviceDescription = fei.DeviceDescription;
			DeviceSourceID = fei.DeviceSourceID;
			DeviceSourceDescription = fei.DeviceSourceDescription;
		}

		public override string GetShortUserDescription()
		{
			// The short form is just the event type's display string.
			return EventType.ToUserString();
		}

		public override string GetLongUserDescription()
		{
			var description = new StringBuilder();

			// Both branches test the same fields in the same order and differ only in their
			// labels. A change to one branch likely needs the same change in the other.
			if (!GlobalAppConfig.IsRussianCulture)
			{
				description.Append("Type: ");
				description.Append(EventType.ToUserString());
				description.Append(Environment.NewLine);

				description.Append("Subsystem: ");
				// Every optional field below adds its own leading newline, so the text never ends
				// with a trailing newline.
				description.Append(SubsystemType.ToUserString());

				// A ZoneID of 0, a Guid.Empty ID, and a blank or whitespace-only description each
				// count as absent and are left out.
				if (ZoneID != 0)
				{
					description.Append(Environment.NewLine);
					description.Append("ZoneID: ");
					description.Append(ZoneID);
				}

				if (!string.IsNullOrWhiteSpace(ZoneDescription))
				{
					description.Append(Environment.NewLine);
					description.Append("Zone: ");
					description.Append(ZoneDescription);
				}

				if (DeviceID != Guid.Empty)
				{
					description.Append(Environment.NewLine);
					description.Append("DeviceID: ");
					description.Append(DeviceID);
				}

				if (!string.IsNullOrWhiteSpace(DeviceDescription))
				{
					description.Append(Environment.NewLine);
					description.Append("Device: ");
					description.Append(DeviceDescription);
				}

				if (DeviceSourceID != Guid.Empty)
				{
					description.Append(Environment.NewLine);
					description.Append("DeviceSourceID: ");
					description.Append(DeviceSourceID);
				}

				if (!string.IsNullOrWhiteSpace(DeviceSourceDescription))
				{
					description.Append(Environment.NewLine);
					description.Append("DeviceSource: ");
					description.Append(DeviceSourceDescription);
				}
			}
			else
			{
				description.Append("Тип события: ");
				description.Append(EventType.ToUserString());
				description.Append(Environment.NewLine);

				description.Append("Подсистема: ");
				description.Append(SubsystemType.ToUserString());

				if (ZoneID != 0)
				{
					description.Append(Environment.NewLine);
					description.Append("Идентификатор зоны: ");
					description.Append(ZoneID);
				}

				if (!string.IsNullOrWhiteSpace(ZoneDescription))
				{
					description.Append(Environment.NewLine);
					description.Append("Зона: ");
					description.Append(ZoneDescription);
				}

				if (DeviceID != Guid.Empty)
				{
					description.Append(Environment.NewLine);
					description.Append("Идентификатор устройства: ");
					description.Append(DeviceID);
				}

				if (!string.IsNullOrWhiteSpace(DeviceDescription))
				{
					description.Append(Environment.NewLine);
					description.Append("Устройство: ");
					description.Append(DeviceDescription);
				}

				if (DeviceSourceID != Guid.Empty)
				{
					description.Append(Environment.NewLine);
					description.Append("Идентификатор прибора: ");
					description.Append(DeviceSourceID);
				}

				if (!string.IsNullOrWhiteSpace(DeviceSourceDescription))
				{
					description.Append(Environment.NewLine);
					description.Append("Прибор: ");
					description.Append(DeviceSourceDescription);
				}
			}

			return description.ToString();
		}

		public override string GetCsvDescription()
		{
			// Formats the string to be like this: "key=value;key2=value2"
			string data = string.Empty;
			// Only EventType, RealTime and Subsystem are always present. For example, an event
			// with only ZoneID 5 set yields EventType=…;RealTime=…;Subsystem=…;ZoneID=5.
			data += string.Format("EventType={0}", EventType.ToUserString());
			// The time is written to millisecond precision with no time zone.
			data += string.Format(";RealTime={0}", Time.ToString("yyyy-MM-ddTHH:mm:ss.fff"));
			data += string.Format(";Subsystem={0}", SubsystemType.ToUserString());
			if (ZoneID != 0)
				data += string.Format(";ZoneID={0}", ZoneID.ToString());
			if (!string.IsNullOrWhiteSpace(ZoneDescription))
				data += string.Format(";Zone={0}", ZoneDescription);
			if (DeviceID != Guid.Empty)
				data += string.Format(";DeviceID={0}", DeviceID);
			if (!string.IsNullOrWhiteSpace(DeviceDescription))
				data += string.Format(";Device={0}", DeviceDescription);
			if (DeviceSourceID != Guid.Empty)
				data += string.Format(";DeviceSourceID={0}", DeviceSourceID);
			if (!string.IsNullOrWhiteSpace(DeviceSourceDescription))
				data += string.Format(";DeviceSource={0}", DeviceSourceDescription);
			return data;
		}

		public override object Clone()
		{
			return new FiresecEventInfo(this);
		}
	}
}
