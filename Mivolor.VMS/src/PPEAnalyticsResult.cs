/*
 * Holds one frame's protective-equipment analysis: the detected blobs, the raised events and the
 * indexes of the active zones. Each list starts empty and has a setter that turns null into an
 * empty list, so IsEmpty, Equals and the copy constructor read the lists without null checks.
 * Clone goes through the copy constructor, which builds new lists through CloneAllItems and
 * CreateItemsCopy rather than assigning the source lists.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	/// <summary>
	/// Структура, реализующая результат анализа СИЗ
	/// </summary>
	[Serializable]
	public class PPEAnalyticsResult : ICloneable
	{
		/// <summary>
		/// Список блобов
		/// </summary>
		public List<PPEBlob> Blobs {
			get { return _blobs; }
			set { _blobs = value ?? new List<PPEBlob>(); }
		}

		/// <summary>
		/// Список событий
		/// </summary>
		public List<PPEEventInfo> Events {
			get { return _events; }
			set { _events = value ?? new List<PPEEventInfo>(); }
		}

		/// <summary>
		/// Список индексов активных зон в данном кадре
		/// </summary>
		public List<int> ActiveZoneIndexes {
			get { return _activeZoneIndexes; }
			set { _activeZoneIndexes = value ?? new List<int>(); }
		}

		/// <summary>
		/// Показывает, пуст ли результат анализа
		/// </summary>
		public bool IsEmpty {
			get {
				// A result is empty only when all three lists are empty; a frame with active zones
				// but no blobs or events is not empty.
				return Blobs.Count == 0 && Events.Count == 0 && ActiveZoneIndexes.Count == 0;
			}
		}

		#region Private fields

		List<PPEBlob> _blobs = new List<PPEBlob>();
		List<PPEEventInfo> _events = new List<PPEEventInfo>();
		List<int> _activeZoneIndexes = new List<int>();

		#endregion

		#region Constructors - destructor

		public PPEAnalyticsResult()
		{
		}

		public PPEAnalyticsResult(PPEAnalyticsResult result)
		{
			if( result == null ) {
				throw new ArgumentNullException();
			}

			Blobs = result.Blobs.CloneAllItems<PPEBlob>();
			Events = result.Events.CloneAllItems<PPEEventInfo>();
			ActiveZoneIndexes = result.ActiveZoneIndexes.CreateItemsCopy<int>();
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			return new PPEAnalyticsResult(this);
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
			PPEAnalyticsResult other = (PPEAnalyticsResult)obj;
			return
				Blobs.AreItemsEqual(other.Blobs) &&
				Events.AreItemsEqual(other.Events) &&
				ActiveZoneIndexes.AreItemsEqual(other.ActiveZoneIndexes);
		}

		public override int GetHashCode()
		{
			// The hash uses only the blob count, so results that differ only in events or zones
			// share a hash value.
			return Blobs.Count;
		}

		#endregion
	}
}
