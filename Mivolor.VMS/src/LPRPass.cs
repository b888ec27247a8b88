using System;
using System.Linq;
using System.Text;
using System.ComponentModel;

namespace Mivolor.VMS
{
	/// <summary>
	/// Структура описывающая пропуск
	/// </summary>
	[Serializable]
	public class LPRPass : BaseObject
	{
		/// <summary>
		/// Идентификатор родителя пропуска
		/// </summary>
		public Guid OwnerID { get; set; }
		/// <summary>
		/// Время начала периода для действия пропуска
		/// </summary>
		public DateTime? PeriodStartTime { get; set; }
		/// <summary>
		/// Время окончания периода для действия пропуска
		/// </summary>
		public DateTime? PeriodEndTime { get; set; }
		/// <summary>
		/// Время начала дня для действия пропуска
		/// </summary>
		public TimeSpan? DayStartTime { get; set; }
		/// <summary>
		/// Время окончания дня для действия пропуска
		/// </summary>
		public TimeSpan? DayEndTime { get; set; }
		/// <summary>
		/// Дни недели действия пропуска
		/// </summary>
		public WeekDays Days {
			get { return _weekDays; }
			set { _weekDays = value; }
		}
		/// <summary>
		/// Максимальное количество проездов по данному пропуску
		/// </summary>
		public int MaxPassages { get; set; }
		/// <summary>
		/// Максимальное количество машин в одной группе по данному пропуску
		/// </summary>
		public int MaxInsideSameGroup { get; set; }
		/// <summary>
		/// Комментарий к пропуску
		/// </summary>
		public string Description {
			get { return _description; }
			set { _description = value ?? string.Empty; }
		}

		/// <summary>
		/// Показывает, всегда ли данный пропуск можно использовать
		/// </summary>
		public bool IsAlwaysPermitted {
			// A pass is always permitted only when no restriction applies. A period or a daily
			// window counts only if both of its ends are set, and a limit of zero or below means
			// no limit.
			get {
				return (PeriodStartTime == null || PeriodEndTime == null)
					&& (DayStartTime == null || DayEndTime == null)
					&& Days == WeekDays.All && MaxPassages <= 0
					&& MaxInsideSameGroup <= 0;
			}
		}

		string _description = string.Empty;
		WeekDays _weekDays = WeekDays.All;
		#region Constructor

		public LPRPass()
		{
		}

		public LPRPass(LPRPass pass)
			: base(pass)
		{
			OwnerID = pass.OwnerID;
			PeriodStartTime = pass.PeriodStartTime;
			PeriodEndTime = pass.PeriodEndTime;
			DayStartTime = pass.DayStartTime;
			DayEndTime = pass.DayEndTime;
			Days = pass.Days;
			MaxPassages = pass.MaxPassages;
			MaxInsideSameGroup = pass.MaxInsideSameGroup;
			Description = pass.Description;
		}

		#endregion

		#region Equals, GetHashCode

		/// <summary>
		/// Base equality is checked first, and the cast below relies on it having rejected other
		/// types and null.
		/// </summary>
		public override bool Equals(object obj)
		{
			if( base.Equals(obj) == false ) {
				return false;
			}
			LPRPass other = (LPRPass)obj;
			return
				OwnerID == other.OwnerID &&
				PeriodStartTime == other.PeriodStartTime &&
				PeriodEndTime == other.PeriodEndTime &&
				DayStartTime == other.DayStartTime && DayEndTime == other.DayEndTime &&
				Days == other.Days && MaxPassages == other.MaxPassages &&
				MaxInsideSameGroup == other.MaxInsideSameGroup &&
				Description == other.Description;
		}

		public override int GetHashCode()
		{
			// The hash uses only ID, so it stays stable when other fields change and equal passes
			// with the same ID hash alike.
			return ID.GetHashCode();
		}

		#endregion

		#region ICloneable Members

		public override object Clone()
		{
			return new LPRPass(this);
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Возвращает строковые описание пропуска
		/// </summary>
		public string GetUserDescription()
		{
			StringBuilder sb = new StringBuilder();
			if( IsAlwaysPermitted ) {
				sb.Append(Properties.Resources.LPRPass_PermitAlways);
			} else {
				// A period with only one end set is left out of the description, which matches how
				// IsAlwaysPermitted ignores it.
				if( PeriodStartTime != null ) {
					if( PeriodEndTime != null ) {
						sb.Append(PeriodStartTime.Value.ToShortDateString());
						sb.Append(" ");
						sb.Append(PeriodStartTime.Value.ToShortTimeString());
						sb.Append(" - ");
						sb.Append(PeriodEndTime.Value.ToShortDateString());
						sb.Append(" ");
						sb.Append(PeriodEndTime.Value.ToShortTimeString());
					}
				}
				if( DayStartTime != null ) {
					if( DayEndTime != null ) {
						// Each part after the first is preceded by ", ", so an empty builder gets
						// no leading separator.
						if( sb.Length > 0 ) {
							sb.Append(", ");
						}
						sb.Append(DayStartTime.Value.ToString());
						sb.Append(" - ");
						sb.Append(DayEndTime.Value.ToString());
					}
				}
				if( Days != WeekDays.All ) {
					if( sb.Length > 0 ) {
						sb.Append(", ");
					}
					sb.Append(Days.ToShortUserString());
				}
				if( MaxPassages > 0 ) {
					if( sb.Length > 0 ) {
						sb.Append(", ");
					}
					// The passage limit is written as a bare number, while the group limit carries
					// a "Max=" prefix.
					sb.Append(MaxPassages);
				}
				if( MaxInsideSameGroup > 0 ) {
					if( sb.Length > 0 ) {
						sb.Append(", ");
					}
					sb.Append("Max=");
					sb.Append(MaxInsideSameGroup);
				}
			}
			return sb.ToString();
		}

		#endregion
	}
}
