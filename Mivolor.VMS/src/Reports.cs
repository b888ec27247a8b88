namespace Mivolor.VMS
{
	/// <summary>
	/// Период выгрузки отчета
	/// </summary>
	public enum ReportExportPeriod
	{
		/// <summary>
		/// Implicit values; order is part of any stored setting.
		/// </summary>
		Today,
		Yesterday,
		Hour,
		PreviousWeek,
		PreviousMonth,
	}

	/// <summary>
	/// Единица времени
	/// </summary>
	public enum TimeUnit
	{
		/// <summary>
		/// Implicit values from 0; insert new units only at the end.
		/// </summary>
		Minute,
		Hour,
		Day,
		Week,
		Month,
	}
}
