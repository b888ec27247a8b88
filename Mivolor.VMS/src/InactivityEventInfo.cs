/*
 * Describes an inactivity event as a zone index and an InactivityState. Its user texts come from
 * localized format strings, and its CSV text uses the enum name.
 */
using System;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	[Serializable]
	public class InactivityEventInfo : CameraEventInfo
	{
		public int ZoneIndex
		{
			get
			{
				return _zoneIndex;
			}
			set
			{
				// Zero or negative input becomes 1, so for example -3 is stored as 1 and ZoneIndex
				// is always at least 1.
				_zoneIndex = ((value > 0) ? value : 1);
			}
		}

		public InactivityState State { get; set; }

		private int _zoneIndex = 1;

		public InactivityEventInfo()
		{
		}

		public InactivityEventInfo(InactivityEventInfo ei) : base(ei)
		{
			ZoneIndex = ei.ZoneIndex;
			State = ei.State;
		}

		public override string GetShortUserDescription()
		{
			// The short text lowercases the localized state name, while the long text keeps its
			// case.
			return string.Format(Resources.InactivityEventInfo_ShortDescX2, ZoneIndex.ToString(), State.ToUserString().ToLower());
		}

		public override string GetLongUserDescription()
		{
			return string.Format(Resources.InactivityEventInfo_LongDescX2, ZoneIndex.ToString(), State.ToUserString());
		}

		public override string GetCsvDescription()
		{
			// Uses the enum's own name rather than the localized text, so the CSV output does not
			// depend on culture.
			return "ZoneIndex=" + ZoneIndex.ToString() + ";State=" + State.ToString();
		}

		public override object Clone()
		{
			return new InactivityEventInfo(this);
		}
	}
}
