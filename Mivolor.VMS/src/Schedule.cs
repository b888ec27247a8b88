using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	/// <summary>
	/// Задача расписания.
	/// </summary>
	[Serializable]
	public class Schedule : NamedObject, IHosted
	{
		#region Properties
		/// <summary>
		/// ID Хоста, на котором срабатывает задача по расписанию.
		/// </summary>
		public Guid HostID { get; set; }

		/// <summary>
		/// Тип задачи.
		/// </summary>
		public ScheduleRepeatType RepeatType { get; set; }

		/// <summary>
		/// Параметры повторения задачи.
		/// </summary>
		public ScheduleRepeatParams RepeatParams { get; set; }

		/// <summary>
		/// Время начала события.
		/// </summary>
		public DateTime StartTime { get; set; }
	    
        /// <summary>
        /// Описание задачи.
        /// </summary>
	    public string Description
	    {
	        get
	        {
	            return _description;
	        }
	        set
	        {
	            // Descriptions longer than 1024 characters are cut to that length on every
	            // assignment, copies included.
	            _description = Kernel.CutString(value, 1024);
	        }
	    }
        /// <summary>
        /// Флаг, указывающий, следует ли в случае неудачного запуска задачи
        /// повторить запуск задачи. 
        /// </summary>
        public bool RetryIfFailed { get; set; }
	    
        /// <summary>
        /// Флаг, указывающий, отключено ли расписание.
        /// </summary>
	    public bool Disabled { get; set; }

        /// <summary>
        /// Действия над камерами.
        /// </summary>
		public List<CameraScriptAction> Actions
		{
			get
			{
				return _actions;
			}
            set
            {
                // Null is replaced by an empty list, so Actions is never null for the copy
                // constructor or for Equals.
                _actions = value ?? new List<CameraScriptAction>();
            }
		}

        private string _description = string.Empty;
	    
        private List<CameraScriptAction> _actions = new List<CameraScriptAction>();
		#endregion

		#region Constructors
		/// <summary>
		/// Конструктор.
		/// </summary>
		public Schedule()
		{
			// A new schedule repeats by days, but RepeatParams stays null until it is assigned;
			// consumers must allow a null value.
			RepeatType = ScheduleRepeatType.ByDays;
		}

		/// <summary>
		/// Конструктор копирования.
		/// </summary>
		/// <param name="schedule">Копируемая задача.</param>
		protected Schedule(Schedule schedule):base(schedule)
		{
            HostID = schedule.HostID;
            RepeatType = schedule.RepeatType;
            
            // RepeatParams may be null and is copied as null in that case; otherwise it is cloned,
            // so a copy never shares its repeat parameters with the source.
            RepeatParams = schedule.RepeatParams != null ? (ScheduleRepeatParams)schedule.RepeatParams.Clone() : null;
            
            StartTime = schedule.StartTime;
            Description = schedule.Description;
            RetryIfFailed = schedule.RetryIfFailed;
            Disabled = schedule.Disabled;
            // Each action is cloned, so changing an action in a copy does not touch the original
            // schedule.
            Actions = schedule.Actions.CloneAllItems();
		}

	    #endregion

        #region Overrides
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            Schedule schedule = (Schedule) obj;

            // The static Equals treats two null RepeatParams as equal and calls the virtual Equals
            // otherwise.
            return HostID == schedule.HostID &&
                   RepeatType == schedule.RepeatType &&
                   Equals(RepeatParams, schedule.RepeatParams) &&
                   StartTime == schedule.StartTime &&
                   Description == schedule.Description &&
                   RetryIfFailed == schedule.RetryIfFailed &&
                   Disabled == schedule.Disabled &&
                   Actions.AreItemsEqual(schedule.Actions);
        }

        public override int GetHashCode()
        {
            // The hash uses only ID, while Equals compares every field; two schedules with the
            // same ID and different contents hash alike, which is allowed.
            return ID.GetHashCode();
        }

        public override object Clone()
        {
            return new Schedule(this);
        }
        #endregion
    }
}
