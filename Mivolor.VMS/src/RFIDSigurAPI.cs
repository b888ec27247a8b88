using System.Linq;

namespace Mivolor.VMS
{
	/// <summary>
	/// Тип события системы Sigur
	/// </summary>
	public enum SigurEventType
	{
		/** Unknown event */
		/// <summary>
		/// Неопределенный тип
		/// </summary> 
		Event1 = 1,
		/** Correct event. */
		/// <summary>
		/// Корректное событие
		/// </summary> 
		Event2,
		/** Access denied events. */
		/** More detail can be got from flags */
		/// <summary>
		/// Событие в котором запрещен доступ.
		/// Больше информации можно узнать из параметров
		/// </summary> 
		Event3,
		/** BlackList alarm */
		/// <summary>
		/// Сигнал тревоги: Черный список
		/// </summary> 
		Event4,
		/** Message lost */
		/// <summary>
		/// Сообщение потеряно
		/// </summary> 
		Event5,
		/** Wrong time */
		/// <summary>
		/// Неправильное время
		/// </summary> 
		Event6,
		/** Access denied by anti pass back control */
		/// <summary>
		/// Сообщения запрещены антивозвратным контролем
		/// </summary> 
		Event7,
		/** No pass credential found in database */
		/// <summary>
		/// Карта доступа не найдена в базе данных
		/// </summary> 
		Event8,
		/** Users counter is written to memory */
		Event9,
		/** Tag mini controller configuration update */
		Event10,
		/** Last queue mini controller configuration update */
		Event11,
		/** Controller alarm button pressed */
		Event12,
		/** Controller alarm button released */
		Event13,
		/** New actual time changed due to running for a long time and the time mismatch exceed 2-3 seconds */
		Event14,
		/** Reports from multiplexer collection scenario  */
		Event15,
		/** Report from multiplexer collection scenario */
		Event16,
		/** Cafeteria event */
		/// <summary>
		/// Событие в кафетерии
		/// </summary>
		Event17,
		/** Error from mini controller. Event param contains bitflags for detail */
		Event18,
		/** Mini controller checksums mismatch, need to reconfigure */
		Event19,
		/** Time serivce date/time synchronized successfull */
		Event20,
		/** Time service date/time syncronizaion error. Event param contains data from TimeServiceVlaidationReport structure */
		Event21,
		/** GPS data received */
		Event22,
		/** Discrete input changing detected on AutonomousAR-Net-Touch controller */
		Event23,
		/** Error on AutonomousAR-Net-Touch controller */
		/** Value Error stage */
		Event24,
		/** Old SigurPE messages for queue */
		/// <summary>
		/// Устаревшее сообщение очереди SigurPE
		/// </summary>
		Event25,
		/** More than 3 card pass without card removing */
		Event26,
		/** A credential is near to the reader */
		/// <summary>
		/// Карта рядом с считывательем
		/// </summary>
		Event27,
		/** Guest credential extracted */
		/// <summary>
		/// Карта гостя извлечена
		/// </summary>
		Event28 = 28,
		/// <summary>
		/// Карта гостя не извлечена
		/// </summary>
		Event29 = 29,
		/// <summary>
		/// Датчик сработал
		/// </summary>
		Event30 = 30,
		/// <summary>
		/// Датчик востановлен
		/// </summary>
		Event31 = 31,
		/// <summary>
		/// Валидация успешна
		/// </summary>
		Event32 = 32,
		/// <summary>
		/// Датчики не сконфигурированы
		/// </summary>
		Event33 = 33,
		/// <summary>
		/// Датчик записи событий переполнен
		/// </summary>
		Event34 = 34,
		/// <summary>
		/// Датчик обновлен
		/// </summary>
		Event35 = 35,
		/** Sigur-PE service stopped */
		/// <summary>
		/// Сервис Sigur-PE остановлен
		/// </summary>
		Event36 = 36,
		/** Sigur-PE service started */
		/// <summary>
		/// Сервис Sigur-PE запущен
		/// </summary>
		Event37 = 37,
		/** Database backup creating */
		/// <summary>
		/// Создание резервной копии баз данных
		/// </summary>
		Event38 = 38,
		/** Database backup created */
		/// <summary>
		/// Резервная копия баз данных создана
		/// </summary>
		Event39 = 39,
		/** Database backup Error */
		/// <summary>
		/// Ошибка при создании резервной копии баз данных
		/// </summary>
		Event40 = 40,
	}

	/// <summary>
	/// Направление пропуска Sigur
	/// </summary>
	public enum SigurDirection { None = 0, Exit = 1, Entrance = 2 }
}
