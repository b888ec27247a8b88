using System;
using System.Xml.Serialization;

namespace Mivolor.VMS
{
	#region Class RecProfileLine

	/// <summary>
	/// Класс, описывающий линию записи видеоархива, в профиле записи.
	/// </summary>
	[Serializable]
	public sealed class RecProfileLine : ICloneable
	{
		#region Constants

		private const int					FPS_DEF			= 60;
		private const int					FPS_MIN			= 1;
		private const int					PRE_TIME_DEF	= 2;
		private const int					PRE_TIME_MIN	= 0;
		private const int					PRE_TIME_MAX	= 10;
		private const int					POST_TIME_DEF	= 15;
		private const int					POST_TIME_MIN	= 5;
		private const int					POST_TIME_MAX	= 1000;

		#endregion

		#region Fields

		private bool						_baseSource		= true;
		private int							_fps			= FPS_DEF;
		private int							_preTime		= PRE_TIME_DEF;
		private int							_postTime		= POST_TIME_DEF;
		#endregion

		#region Public fields

		/// <summary>
		/// Дни расписания. Может быть расчет по дням недели.
		/// </summary>
		public WeekDays						Days			= WeekDays.All;

        /// <summary>
		/// Тип (способ) записи
		/// </summary>
		public RecProfileWriteType			Type;

		#endregion

		#region Properties

        /// <summary>
        /// Время начала записи расписания
        /// </summary>
        public TimeSpan StartTime { get; set; }

        /// <summary>
		/// Время окончания записи расписания
		/// </summary>
		public TimeSpan EndTime { get; set; }

        /// <summary>
		/// Признак, нужно ли использовать "основной" поток данных камеры, для которой применяется профиль
		/// </summary>
		public bool BaseSource
		{
			get
			{
				return _baseSource;
			}
			set
			{
				_baseSource = value;
			}
		}

        /// <summary>
		/// Скорость записи при срабатывании режима записи
		/// </summary>
		public int Fps
		{
			get
			{
				return _fps;
			}
			set
			{
				// Out-of-range values fall back to 60 rather than being clamped; 0 gives 60, not
				// 1.
				_fps = (value < FPS_MIN || value > FPS_DEF) ? FPS_DEF : value;
			}
		}

        /// <summary>
		/// Предварительное время записи
		/// </summary>
		public int PreTime
		{
			get
			{
				return _preTime;
			}
			set
			{
				// Outside 0..10 the value resets to 2, not to the nearest bound.
				_preTime = (value < PRE_TIME_MIN || value > PRE_TIME_MAX) ? PRE_TIME_DEF : value;
			}
		}

        /// <summary>
		/// Постзапись
		/// </summary>
		public int PostTime
		{
			get
			{
				return _postTime;
			}
			set
			{
				// Outside 5..1000 the value resets to 15.
				_postTime = (value < POST_TIME_MIN || value > POST_TIME_MAX) ? POST_TIME_DEF : value;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Создает объект типа <c>RecProfileLine</c>
		/// </summary>
		public RecProfileLine()
		{
		}

		/// <summary>
		/// Создает объект типа <c>RecProfileLine</c> на основе заранее созданного
		/// </summary>
		/// <param name="line">Объект типа <c>RecProfileLine</c>, на основе которого создается новый</param>
		private RecProfileLine(RecProfileLine line)
		{
			if (line == null)
			{
				throw new ArgumentNullException();
			}

			Days			= line.Days;
			StartTime		= line.StartTime;
			EndTime			= line.EndTime;
			BaseSource		= line.BaseSource;
			Type			= line.Type;
			Fps				= line.Fps;
			PreTime			= line.PreTime;
			PostTime		= line.PostTime;
		}
		
		#endregion

		#region Overrides

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}

			RecProfileLine	b	= (RecProfileLine)obj;

			return	Days		== b.Days
				&&	StartTime	== b.StartTime
				&&	EndTime		== b.EndTime
				&&	BaseSource	== b.BaseSource
				&&	Type		== b.Type
				&&	Fps			== b.Fps
				&&	PreTime		== b.PreTime
				&&	PostTime	== b.PostTime;
		}

		public override int GetHashCode()
		{
			return (StartTime.GetHashCode() ^ EndTime.GetHashCode());
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			return new RecProfileLine(this);
		}

		#endregion

		#region Methods

		public bool SupportsTime(DateTime time)
		{
			WeekDays day = Kernel.SystemWeekDayToIRS(time.DayOfWeek);

			// Day is looked up as a single bit in the Days mask.
			if ((Days & day) != day)
			{
				return false;
			}

			// Same-day window, ends included: 08:00-18:00 matches 08:00 and 18:00.
			if (EndTime > StartTime)
			{
				if (time.TimeOfDay < StartTime || time.TimeOfDay > EndTime)
				{
					return false;
				}
			}
			else if (EndTime < StartTime)
			{
				if (time.TimeOfDay > EndTime && time.TimeOfDay < StartTime)
				{
					return false;
				}
			}
			// Equal start and end, 00:00-00:00 included, means the whole day.
			return true;
		}

		#endregion
	}

	#endregion
}
