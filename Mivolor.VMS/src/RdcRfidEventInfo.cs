/*
 * Camera event carrying one RFID event type; both user descriptions come from the type's
 * culture-dependent text, while the CSV form always uses the enum name, e.g. Type=DeniedPassEvent.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public class RdcRfidEventInfo : CameraEventInfo
	{
		public RdcRfidEventType Type;

		public RdcRfidEventInfo()
		{
		}

		public RdcRfidEventInfo(RdcRfidEventInfo ei)
			: base(ei)
		{
			Type = ei.Type;
		}

		public override string GetShortUserDescription()
		{
			return Type.ToUserString();
		}

		public override string GetLongUserDescription()
		{
			return Type.ToUserString();
		}

		public override string GetCsvDescription()
		{
			return "Type=" + Type.ToString();
		}

		public override object Clone()
		{
			return new RdcRfidEventInfo(this);
		}
	}
}
