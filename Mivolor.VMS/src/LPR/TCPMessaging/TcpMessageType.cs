namespace Mivolor.VMS.LPR.TCPMessaging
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
		/// Операция выполнена успешно
		/// </summary>
		OK,

		/// <summary>
		/// Обработать изображение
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
		/// Инициализировать
		/// </summary>
		Initialize,

		/// <summary>
		/// Освободить ресурсы
		/// </summary>
		Free,

		/// <summary>
		/// Получить состояние инициализации
		/// </summary>
		GetIsInitialized,

		/// <summary>
		/// Получить версию
		/// </summary>
		GetVersion,

		/// <summary>
		/// Получить количество каналов
		/// </summary>
		GetChannelCount,
	}
}
