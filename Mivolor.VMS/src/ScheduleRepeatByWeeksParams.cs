/*
 * Holds the week interval and the week-day selection of a by-weeks repeat and always reports its
 * kind as ByWeeks. Only the interval is clamped; WeekDays is stored as given. Clone uses the copy
 * constructor, and Equals compares both values after the base class's same-type check.
 */
using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// Параметры повторения задачи по расписанию с указанием количества недель.
	/// </summary>
	[Serializable]
	public class ScheduleRepeatByWeeksParams : ScheduleRepeatParams
	{
        #region Properties
        /// <summary>
        /// Период повторения в неделях.
        /// </summary>
        public int RepeatWeeks
        {
            get
            {
                return _repeatWeeks;
            }
            set
            {
                // Clamped to at least 1: 0 becomes 1 and 2 stays 2.
                _repeatWeeks = Math.Max(value, 1);
            }
        }

		/// <summary>
		/// Дни недели, в которые необходимо запускать задачу.
		/// </summary>
		public WeekDays WeekDays { get; set; }
        
	    private int _repeatWeeks = 1;

		public override ScheduleRepeatType Type
		{
			get
			{
				return ScheduleRepeatType.ByWeeks;
			}
		}
		#endregion

		#region Constructor

		/// <summary>
		/// Конструктор.
		/// </summary>
		public ScheduleRepeatByWeeksParams()
		{
			
		}

		/// <summary>
		/// Конструктор копирования.
		/// </summary>
		public ScheduleRepeatByWeeksParams(ScheduleRepeatByWeeksParams repeatParams)
		{
			if (repeatParams == null)
			{
				throw new ArgumentNullException();
			}

            // The interval passes through the setter's clamp again, while WeekDays on the next
            // line is assigned as is.
            RepeatWeeks = repeatParams.RepeatWeeks;
            WeekDays = repeatParams.WeekDays;
		}
		#endregion

        #region Overrides
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }		

            // base.Equals has ruled out null and other runtime types, so the cast cannot fail.
            ScheduleRepeatByWeeksParams param = (ScheduleRepeatByWeeksParams)obj;

            return RepeatWeeks == param.RepeatWeeks && WeekDays == param.WeekDays;
        }

        public override int GetHashCode()
        {
            // All instances share one hash value, since it depends on the type alone.
            return GetType().GetHashCode();
        }

        public override object Clone()
        {
            return new ScheduleRepeatByWeeksParams(this);
        }
        #endregion
    }
}
