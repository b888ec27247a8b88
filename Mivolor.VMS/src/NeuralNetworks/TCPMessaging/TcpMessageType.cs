namespace Mivolor.VMS.NeuralNetworks.TCPMessaging
{
	/// <summary>
	/// Типы TCP сообщений
	/// </summary>
	public enum TcpMessageType
	{
		/// <summary>
		/// Создать детектор
		/// </summary>
		CreateDetector,

		/// <summary>
		/// Operation completed successfully
		/// </summary>
		OK,

		/// <summary>
		/// Обрабатать изображение
		/// </summary>
		ProcessImage,

		/// <summary>
		/// Результат готов
		/// </summary>
		ResultReady,

		/// <summary>
		/// Ошибка
		/// </summary>
		Error,

		/// <summary>
		/// Конец сообщений
		/// </summary>
		Bye,

		/// <summary>
		/// Проверка соединения
		/// </summary>
		KeepAlive,

		/// <summary>
		/// Запрос состояния
		/// </summary>
		GetState,

		/// <summary>
		/// Состояние результата
		/// </summary>
		State,
	}
}
