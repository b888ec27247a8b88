/*
 * Holds the counter settings shared by all cameras on a server: the auto-reset period, which
 * starts as Day, and a limit on people inside that never goes below zero. Clone calls the copy
 * constructor, which assigns through the property setters, so copied values are clamped the same
 * way as set values.
 */
using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// Настройки модуля счетчика людей / ТС, общие для всех камер на сервере.
	/// </summary>
	[Serializable]
	public class CounterCommonConfig : ICloneable
	{
		#region Public properties / Открытые свойства

		public CounterAutoResetPeriod AutoResetPeriod
		{
			get { return _autoResetPeriod; }

			set { _autoResetPeriod = value; }
		}


		public int MaxPeopleInside
		{
			get { return _maxPeopleInside; }

			// Negative input is stored as zero, e.g. -5 becomes 0; zero and positive values are
			// kept as given.
			set { _maxPeopleInside = value >= 0 ? value : 0; }
		}

		#endregion Public properties / Открытые свойства

		#region Private data / Закрытые данные

		private CounterAutoResetPeriod _autoResetPeriod = CounterAutoResetPeriod.Day;

		private int _maxPeopleInside;

		#endregion Private data / Закрытые данные

		#region Public methods / Открытые методы

		/// <summary>
		/// Инициализирует объект <see cref="CounterCommonConfig"/>.
		/// </summary>
		public CounterCommonConfig()
		{
		}

		/// <summary>
		/// Инициализирует объект <see cref="CounterCommonConfig"/>.
		/// </summary>
		public CounterCommonConfig(CounterCommonConfig value)
		{
			if (value == null)
			{
				throw new ArgumentNullException();
			}

			AutoResetPeriod = value.AutoResetPeriod;
			MaxPeopleInside = value.MaxPeopleInside;
		}

		public object Clone()
		{
			return new CounterCommonConfig(this);
		}
		
		#endregion Public methods / Открытые методы
	}
}
