namespace Mivolor.VMS
{
	/// <summary>
	/// Тип повторения расписания
	/// </summary>
	public enum ScheduleRepeatType
	{
		None,
		BySeconds,
		ByMinutes,
		ByHours,
		ByDays,
		ByWeeks,
		ByMonths,
	}

	/// <summary>
	/// Дни недели
	/// </summary>
	[System.Flags]
	public enum WeekDays
	{
		/// <summary>
		/// Bit flags, one per day; Monday is the lowest bit.
		/// </summary>
		None = 0x0,
		Monday = 0x1,
		Tuesday = 0x2,
		Wednesday = 0x4,
		Thursday = 0x8,
		Friday = 0x10,
		Saturday = 0x20,
		Sunday = 0x40,
		/// <summary>
		/// All equals the seven day bits ORed, 0x01 through 0x40, giving 0x7F; a new flag would
		/// fall outside it.
		/// </summary>
		All = 0x7F,
	}
}
