/*
 * Repeat parameters for schedules that recur every few minutes. The period is kept at 1 minute or
 * more. Equality compares the period after the base check, and Clone goes through the copy
 * constructor.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public class ScheduleRepeatByMinutesParams : ScheduleRepeatParams
	{
		#region ================== PUBLIC (override) ==================

		public override ScheduleRepeatType Type
		{
			get { return ScheduleRepeatType.ByMinutes; }
		}

		#endregion

		#region ================== PUBLIC ==================

		public int RepeatMinutes
		{
			get { return _repeatMinutes; }
			// Values below 1 become 1, so both 0 and -10 store 1.
			set { _repeatMinutes = Math.Max(value, 1); }
		}

		#endregion

		#region ================== PRIVATE ==================

		private int _repeatMinutes = 1;

		#endregion

		#region ================== PUBLIC ==================

		public ScheduleRepeatByMinutesParams()
		{
		}

		public ScheduleRepeatByMinutesParams(ScheduleRepeatByMinutesParams repeatParams)
		{
			if (repeatParams == null)
				throw new ArgumentNullException();

			this.RepeatMinutes = repeatParams.RepeatMinutes;
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;
			var temp = (ScheduleRepeatByMinutesParams)obj;
			return (RepeatMinutes == temp.RepeatMinutes);
		}

		public override int GetHashCode()
		{
			// The hash depends only on the type, which stays consistent with Equals for any value
			// of RepeatMinutes.
			return this.GetType().GetHashCode();
		}

		public override object Clone()
		{
			return new ScheduleRepeatByMinutesParams(this);
		}

		#endregion

	}
}
