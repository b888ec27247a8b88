/*
 * Holds the day interval of a by-days repeat and always reports its kind as ByDays. Clone goes
 * through the copy constructor. Equals adds the interval to the base class's reference and
 * same-type checks.
 */
using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// Параметры повторения задачи по расписанию с указанием количества дней.
	/// </summary>
	[Serializable]
	public class ScheduleRepeatByDaysParams : ScheduleRepeatParams
	{
        #region Properties
        /// <summary>
        /// Количество дней повторения.
        /// </summary>
        public int RepeatDays
        {
            get
            {
                return _repeatDays;
            }
            set
            {
                // Values below 1 are raised to 1: 0 or -5 become 1 and 7 stays 7, so the interval
                // is never zero or negative.
                _repeatDays = Math.Max(value, 1);
            }
        }

        private int _repeatDays = 1;

        public override ScheduleRepeatType Type
		{
			get
			{
				return ScheduleRepeatType.ByDays;
			}
		}
		#endregion

		#region Constructor

		/// <summary>
		/// Конструктор.
		/// </summary>
		public ScheduleRepeatByDaysParams()
		{
			
		}

		/// <summary>
		/// Конструктор копирования.
		/// </summary>
		public ScheduleRepeatByDaysParams(ScheduleRepeatByDaysParams repeatParams)
		{
			if (repeatParams == null)
			{
				throw new ArgumentNullException();
			}

			// Copying goes through the setter, so the clamp applies again.
			RepeatDays = repeatParams.RepeatDays;

		}
		#endregion

        #region Overrides
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            // base.Equals has already checked that obj has this runtime type, so the cast cannot
            // fail.
            ScheduleRepeatByDaysParams param = (ScheduleRepeatByDaysParams)obj;

            return RepeatDays == param.RepeatDays;
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        public override object Clone()
        {
            return new ScheduleRepeatByDaysParams(this);
        }
        #endregion
    }
}
