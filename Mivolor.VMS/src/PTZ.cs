namespace Mivolor.VMS
{
	/// <summary>
	/// Направление движения
	/// </summary>
	public enum PtzMoveDirection
	{
		/// <summary>
		/// В начальную точку
		/// </summary>
		Home,

		/// <summary>
		/// Направо
		/// </summary>
		Right,

		/// <summary>
		/// Вправо вверх
		/// </summary>
		RightUp,

		/// <summary>
		/// Вверх
		/// </summary>
		Up,

		/// <summary>
		/// Влево вверх
		/// </summary>
		LeftUp,

		/// <summary>
		/// Влево
		/// </summary>
		Left,

		/// <summary>
		/// Влево вниз
		/// </summary>
		LeftDown,

		/// <summary>
		/// Вниз
		/// </summary>
		Down,

		/// <summary>
		/// Вправо вниз
		/// </summary>
		RightDown,
	}

	/// <summary>
	/// Направление зума
	/// </summary>
	public enum PtzZoomDirection
	{
		/// <summary>
		/// Приблизить
		/// </summary>
		ZoomIn,

		/// <summary>
		/// Отдалить
		/// </summary>
		ZoomOut,
	}

	/// <summary>
	/// Скорость движения
	/// </summary>
	public enum PtzMoveSpeed
	{
		/// <summary>
		/// 1 уровень
		/// </summary>
		Level1,

		/// <summary>
		/// 2 уровень
		/// </summary>
		Level2,

		/// <summary>
		/// 3 уровень
		/// </summary>
		Level3,

		/// <summary>
		/// 4 уровень
		/// </summary>
		Level4,

		/// <summary>
		/// 5 уровень
		/// </summary>
		Level5,
	}

	/// <summary>
	/// Скорость зума
	/// </summary>
	public enum PtzZoomSpeed
	{
		/// <summary>
		/// 1 уровень
		/// </summary>
		Level1,

		/// <summary>
		/// 2 уровень
		/// </summary>
		Level2,

		/// <summary>
		/// 3 уровень
		/// </summary>
		Level3,
	}

	/// <summary>
	/// Расширенная операция
	/// </summary>
	public enum PtzAdvancedOperation
	{
		/// <summary>
		/// Зума - начать приближение
		/// </summary>
		FocusIn,

		/// <summary>
		/// Зума - начать удаление
		/// </summary>
		FocusOut,

		/// <summary>
		/// Зум - автоматическая фокусировка
		/// </summary>
		FocusAuto,


		/// <summary>
		/// Диафрагма - начать расширение
		/// </summary>
		IrisIn,

		/// <summary>
		/// Диафрагма - начать сужение
		/// </summary>
		IrisOut,

		/// <summary>
		/// Диафрагма - автоматическое задание режима
		/// </summary>
		IrisAuto,


		/// <summary>
		/// Задать номер пресета
		/// </summary>
		SetPreset,

		/// <summary>
		/// Очистить пресет
		/// </summary>
		ClearPreset,

		/// <summary>
		/// Обратиться к пресету
		/// </summary>
		CallPreset,
	}
}
