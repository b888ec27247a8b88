/*
 * Repeat parameters for schedules that recur every few hours. The period is kept at 1 hour or
 * more. Equality compares the period after the base check, and Clone goes through the copy
 * constructor.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public class ScheduleRepeatByHoursParams : ScheduleRepeatParams
	{
		#region ================== PUBLIC (override) ==================

		public override ScheduleRepeatType Type
		{
			get { return ScheduleRepeatType.ByHours; }
		}

		#endregion

		#region ================== PUBLIC ==================

		public int RepeatHours
		{
			get { return _repeatHours; }
			// Values below 1 become 1, so both 0 and -5 store 1.
			set { _repeatHours = Math.Max(value, 1); }
		}

		#endregion

		#region ================== PRIVATE ==================

		private int _repeatHours = 1;

		#endregion

		#region ================== PUBLIC ==================

		public ScheduleRepeatByHoursParams()
		{
		}

		public ScheduleRepeatByHoursParams(ScheduleRepeatByHoursParams repeatParams)
		{
			if (repeatParams == null)
				throw new ArgumentNullException();

			this.RepeatHours = repeatParams.RepeatHours;
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;
			var temp = (ScheduleRepeatByHoursParams)obj;
			return (RepeatHours == temp.RepeatHours);
		}

		public override int GetHashCode()
		{
			// The hash depends only on the type, which stays consistent with Equals for any value
			// of RepeatHours.
			return this.GetType().GetHashCode();
		}

		public override object Clone()
		{
			return new ScheduleRepeatByHoursParams(this);
		}

		#endregion

	}
}
