/*
 * Camera event info carrying a seconds count in OppositeSeconds. User descriptions are empty, the
 * CSV form is "OppositeSeconds=N", and Clone goes through the copy constructor, which passes ei to
 * the base copy constructor.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public class PostponeEventInfo : CameraEventInfo
	{
		public int			OppositeSeconds	{ get; set; }
		public PostponeEventInfo	()			{}
		public PostponeEventInfo(int oppositeSeconds)
		{
			OppositeSeconds = oppositeSeconds;
		}
		public PostponeEventInfo(PostponeEventInfo ei) : base(ei)
		{
			OppositeSeconds	= ei.OppositeSeconds;
		}

		public override string GetShortUserDescription()
		{
			return string.Empty;
		}

		public override string GetLongUserDescription()
		{
			return string.Empty;
		}

		public override string GetCsvDescription()
		{
			return "OppositeSeconds=" + OppositeSeconds.ToString();
		}

		public override object Clone()
		{
			return new PostponeEventInfo(this);
		}
	}
}
