namespace Mivolor.VMS
{
	/// <summary>
	/// Тип сработки аналитики
	/// </summary>
	public enum TrackEventType
	{
		/// <summary>
		/// Пересечение линии
		/// </summary>
		LineCross,

		/// <summary>
		/// Перемещение в зоне
		/// </summary>
		ZoneMovement,

		/// <summary>
		/// Нахождение в зоне в течение заданного времени
		/// </summary>
		ZoneLongStay,
	}
}
