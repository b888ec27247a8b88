/*
 * Holds the interval in seconds of a by-seconds repeat and always reports its kind as BySeconds.
 * Clone builds a new instance through the copy constructor. Equals compares the interval once the
 * base class has confirmed the same runtime type.
 */
using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// Параметры повторения задачи по расписанию с указанием количества секунд.
	/// </summary>
	[Serializable]
	public class ScheduleRepeatBySecondsParams : ScheduleRepeatParams
	{
		#region Properties

		/// <summary>
		/// Количество секунд повторения.
		/// </summary>
		public int RepeatSeconds
        {
            get
            {
                return _repeatSeconds;
            }
            set
            {
                // Values below 1 become 1: 0 gives 1 and 30 stays 30.
                _repeatSeconds = Math.Max(value, 1);
            }
        }

        private int _repeatSeconds = 1;

		public override ScheduleRepeatType Type
		{
			get
			{
				return ScheduleRepeatType.BySeconds;
			}
		}
		#endregion

		#region Constructor

		/// <summary>
		/// Конструктор.
		/// </summary>
		public ScheduleRepeatBySecondsParams()
		{
			
		}

		/// <summary>
		/// Конструктор копирования.
		/// </summary>
		public ScheduleRepeatBySecondsParams(ScheduleRepeatBySecondsParams repeatParams)
		{
			if (repeatParams == null)
			{
				throw new ArgumentNullException();
			}

            RepeatSeconds = repeatParams.RepeatSeconds;
		}
		#endregion

        #region Overrides
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            // The cast follows base.Equals, which returns false for null or a different runtime
            // type.
            ScheduleRepeatBySecondsParams param = (ScheduleRepeatBySecondsParams)obj;

            return RepeatSeconds == param.RepeatSeconds;
        }

        public override int GetHashCode()
        {
            // The hash depends only on the type, so it does not change when RepeatSeconds is set.
            return GetType().GetHashCode();
        }

        public override object Clone()
        {
            return new ScheduleRepeatBySecondsParams(this);
        }
        #endregion
    }
}
