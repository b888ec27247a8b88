namespace Mivolor.VMS.FR.TCPMessaging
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

		/// <summary>
		/// Найти лица
		/// </summary>
		FindFaces,

		/// <summary>
		/// Найти совпадения в базе данных
		/// </summary>
		FindPersonsInDB,

		/// <summary>
		/// Проверить присутствие человека на изображении (Аналитика по требованию)
		/// </summary>
		CheckPresence,

        /// <summary>
        /// Начать аналитику по требованию
        /// </summary>
        StartOnDemand,


		/// <summary>
		/// Создать матчер
		/// </summary>
		CreateMatcher,

		/// <summary>
		/// Сравнить
		/// </summary>
		Match,
	}
}
