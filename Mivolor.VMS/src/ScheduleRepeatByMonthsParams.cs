using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// Параметры повторения задачи по расписанию с указанием определенных месяцев.
	/// <remarks>
	/// Предусмотрена возможность настройки конкретных месяцев года и числа месяца.
	/// Месяц задается с помощью ordinal-значений, где 0 - январь, 11 - декабрь и т.п.
    /// Числа месяца задаются от 1 до 31, либо указывается LastDayOfMonth.
	/// </remarks>
	/// </summary>
	[Serializable]
	public class ScheduleRepeatByMonthsParams : ScheduleRepeatParams
	{
        #region Constants
        /// <summary>
        /// "Мнимый" день месяца, означающий последний день месяца.
        /// </summary>
        public const int LastDayOfMonth = 32;
        #endregion

        #region Properties
        /// <summary>
        /// Месяцы для запуска задачи (ordinal-значения).
        /// </summary>
        public int[] Months
		{
            get
            {
                return _months;
            }
            set
            {
                // Null is replaced by an empty array, so Months is never null and the copy
                // constructor and Equals can call methods on it without a null check.
                _months = value ?? new int[0];
            }
        }
	    /// <summary>
	    /// Числа месяца.
	    /// </summary>
	    public int[] Days
        {
            get
            {
                return _days;
            }
            set
            {
                // Null becomes an empty array. Day values are expected to run from 1 to 31, or to
                // be LastDayOfMonth (32) for the last day whatever the month's length; the setter
                // does not check this range.
                _days = value ?? new int[0];
            }
        }

	    private int[] _months = new int[0];

        private int[] _days = new int[0];

		public override ScheduleRepeatType Type
		{
			get
			{
				return ScheduleRepeatType.ByMonths;
			}
		}
		#endregion

		#region Constructor

		/// <summary>
		/// Конструктор.
		/// </summary>
		public ScheduleRepeatByMonthsParams()
		{
			
		}

		/// <summary>
		/// Конструктор копирования.
		/// </summary>
		public ScheduleRepeatByMonthsParams(ScheduleRepeatByMonthsParams repeatParams)
		{
			if (repeatParams == null)
			{
				throw new ArgumentNullException();
			}

		    // The arrays are copied, so a clone does not share its Months and Days arrays with the
		    // source and editing one does not change the other.
		    Months = repeatParams.Months.CreateItemsCopy();

            Days = repeatParams.Days.CreateItemsCopy();
		}
		#endregion

        #region Overrides
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            ScheduleRepeatByMonthsParams param = (ScheduleRepeatByMonthsParams)obj;

            // Equality is checked item by item, so two instances with separate arrays holding the
            // same values compare equal.
            return Months.AreItemsEqual(param.Months) && Days.AreItemsEqual(param.Days);
        }

        public override int GetHashCode()
        {
            // Only the type goes into the hash, which keeps it consistent with Equals while the
            // arrays stay mutable.
            return GetType().GetHashCode();
        }

        public override object Clone()
        {
            return new ScheduleRepeatByMonthsParams(this);
        }
        #endregion
    }
}
