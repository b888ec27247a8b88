namespace Mivolor.VMS
{
	/// <summary>
	/// Типы событий RDC СОТ
	/// </summary>
	public enum RdcRfidEventType
	{
		/// <summary>
		/// Неопределенный тип
		/// </summary>
		EventUndefined = 0,
		/// <summary>
		/// Автомобиль распознан
		/// </summary>
		CorrectPassEvent = 1,
		/// <summary>
		/// Автомобиль отклонен / Отказ в проезде
		/// </summary>
		DeniedPassEvent = 2,
		/// <summary>
		/// Автомобиль проезд разрешен
		/// </summary>
		CorrectSpecialPassEvent = 3,
		/// <summary>
		/// Проезд с нарушениями
		/// </summary>
		WarningPassEvent = 4,
		/// <summary>
		/// Потеря связи с контроллером
		/// </summary>
		FailedControllerEvent = 5,
		/// <summary>
		/// Установлена связь с контроллером
		/// </summary>
		ReconectedControllerEvent = 6,
		/// <summary>
		/// Потеря связи с видеокамерой
		/// </summary>
		FailedCameraEvent = 7,
		/// <summary>
		/// Установлена связь с видеокамерой
		/// </summary>
		ReconectedCameraEvent = 8,
		/// <summary>
		/// Потеря связи с сервером базы данных
		/// </summary>
		FailedSQLServerEvent = 9,
		/// <summary>
		/// Установлена связь с сервером базы данных
		/// </summary>
		ReconectedSQLServerEvent = 10,
		/// <summary>
		/// Потеря соединения с сервером RDCSOT.DecisionServer
		/// </summary>
		FailedDecisionServerEvent = 11,
		/// <summary>
		/// Установлена связь с сервером RDCSOT.DecisionServer
		/// </summary>
		ReconnectedDecisionServerEvent = 12,
		/// <summary>
		/// Автомобиль преодолел шлагбаум без разрешения
		/// </summary>
		MovingWithoutPassEvent = 13,
		/// <summary>
		/// Объект помещен в запретные зоны БД
		/// </summary>
		ObjectShiftEvent = 14,
		/// <summary>
		/// Объект переименован в запретные зоны БД
		/// </summary>
		ObjectMoveEvent = 15,
		/// <summary>
		/// Средство подавления активности RFID - Антиджаммер
		/// </summary>
		RepressionRFIDEvent = 16,
		/// <summary>
		/// Резерв 1
		/// </summary>
		ReserveRFID1 = 17,
		/// <summary>
		/// Резерв 2
		/// </summary>
		ReserveRFID2 = 18,
	}
}
