using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// The event info of a motion event (VideoAnalyticsResult.MotionEventInfos). It carries no data
	/// of its own, so two infos are equal when they are of the same type.
	/// </summary>
	[Serializable]
	public class CameraMotionEventInfo : CameraEventInfo
	{
		public CameraMotionEventInfo()
		{
		}

		public CameraMotionEventInfo(CameraMotionEventInfo info) : base(info)
		{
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
			return string.Empty;
		}

		public override object Clone()
		{
			return new CameraMotionEventInfo(this);
		}

		public override bool Equals(object obj)
		{
			return obj != null && GetType() == obj.GetType();
		}

		public override int GetHashCode()
		{
			return GetType().GetHashCode();
		}
	}
}
