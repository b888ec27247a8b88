/*
 * Holds the bar-code events found in one analysed image. The copy constructor, which Clone uses,
 * rebuilds the event list through CloneAllItems, and Equals compares the two lists with
 * AreItemsEqual.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	/// <summary>
	/// Результат анализа изображения на наличие штрих-кода
	/// </summary>
	[Serializable]
	public class BarCodeAnalyticsResult : ICloneable
	{
		/// <summary>
		/// Список обнаруженных событий
		/// </summary>
		public List<BarCodeEventInfo> Events {
			get { return _events; }
			// Null becomes an empty list, so Events is never null and IsEmpty, Equals and the copy
			// constructor can read it without a check.
			set { _events = value ?? new List<BarCodeEventInfo>(); }
		}

		/// <summary>
		/// Показывает, пуст ли результат работы аналитики
		/// </summary>
		public bool IsEmpty {
			get {
				return Events.Count == 0;
			}
		}

		#region Private fields

		List<BarCodeEventInfo> _events = new List<BarCodeEventInfo>();

		#endregion

		#region Constructors

		public BarCodeAnalyticsResult()
		{
		}

		public BarCodeAnalyticsResult(BarCodeAnalyticsResult result)
		{
			if( result == null ) {
				throw new ArgumentNullException();
			}

			Events = result.Events.CloneAllItems<BarCodeEventInfo>();
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			return new BarCodeAnalyticsResult(this);
		}

		#endregion

		#region Equals, GetHashCode

		public override bool Equals(object obj)
		{
			if( ReferenceEquals(this, obj) ) {
				return true;
			}
			if( ReferenceEquals(obj, null) || GetType() != obj.GetType() ) {
				return false;
			}
			BarCodeAnalyticsResult other = (BarCodeAnalyticsResult)obj;
			return Events.AreItemsEqual(other.Events);
		}

		public override int GetHashCode()
		{
			// Only the event count feeds the hash, so the hash changes if the list is edited after
			// the object is placed in a hashed collection.
			return Events.Count;
		}

		#endregion
	}
}
