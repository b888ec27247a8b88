namespace Mivolor.VMS.CSPE
{
	/// <summary>
	/// Состояние проигрывания архива
	/// </summary>
	public enum ArchiveReadState
	{
		/// <summary>
		/// Пауза
		/// </summary>
		Pause,

		/// <summary>
		/// Кэширование
		/// </summary>
		Caching,

		/// <summary>
		/// Воспроизведение
		/// </summary>
		Playing,

		/// <summary>
		/// Конец архива
		/// </summary>
		Finished
	}
}
