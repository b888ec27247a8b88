namespace Mivolor.VMS
{
	/// <summary>
	/// Тип Очереди
	/// </summary>
	public enum QueueMode
	{
		/// <summary>
		/// Очередь людей
		/// </summary>
		People,

		/// <summary>
		/// Очередь Траспорта
		/// </summary>
		Transport,
	}
}
