/*
 * Represents one recorded time span of a camera on a disk, and provides static helpers that work
 * on lists of such spans. Clone and the copy constructor back Truncate, so trimming never changes
 * the caller's objects. SortAndCombineWithDiskIgnore is different: it edits the listed objects and
 * the list itself in place. CompareSequencesByTime is the shared ordering (start time, then end
 * time, nulls first) used by Sort and by the merge, which relies on that order to bring
 * overlapping spans next to each other. The remaining helpers pick one span from a list by time,
 * by camera or by direction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Mivolor.VMS
{
	//--------------------------------------------------------------------

	[Serializable,ComVisible(true)]
	public class CameraSequence : ICloneable
	{
		//-------------------
		#region Constructors

		public CameraSequence()
		{
		}

		/// <summary>
		/// Copies all six properties one by one; Clone goes through here, so a new property must
		/// also be copied here or clones will silently lose it.
		/// </summary>
		protected CameraSequence( CameraSequence sequence )
		{
			if ( sequence == null )
				throw new ArgumentNullException();

			CameraID = sequence.CameraID;
			DiskID = sequence.DiskID;
			RecordStart = sequence.RecordStart;
			RecordEnd = sequence.RecordEnd;
			Reason = sequence.Reason;
			IsFinished = sequence.IsFinished;
		}

		#endregion
		//-------------------

		#region Public Methods

		public override bool Equals( object obj )
		{
			// Compares exact runtime types, so an instance of a derived class never equals a base
			// instance, even when every field matches.
			if ( obj == null || GetType() != obj.GetType() )
				return false;

			var other = (CameraSequence)obj;

			return CameraID == other.CameraID &&
				DiskID == other.DiskID &&
				RecordStart == other.RecordStart &&
				RecordEnd == other.RecordEnd &&
				Reason == other.Reason &&
				IsFinished == other.IsFinished;
		}

		/// <summary>
		/// Hashes only CameraID. This is consistent with Equals, because equal objects always share
		/// CameraID, but all spans of one camera land in the same hash bucket.
		/// </summary>
		public override int GetHashCode()
		{
			return CameraID.GetHashCode();
		}

		public virtual object Clone()
		{
			return new CameraSequence( this );
		}

		public static void Sort( List<CameraSequence> sequences )
		{
			if ( sequences == null )
				throw new ArgumentNullException();

			// Sorts in place: earliest start first, with ties ordered by earlier end.
			sequences.Sort( CompareSequencesByTime );
		}

		public static int CompareSequencesByTime( CameraSequence x, CameraSequence y )
		{
			// A null counts as smaller than any span, so nulls gather at the front of a sorted
			// list.
			if ( x == null )
				return y == null ? 0 : -1;

			if ( y == null )
				return 1;

			if ( x.RecordStart > y.RecordStart )
				return 1;

			if ( x.RecordStart < y.RecordStart )
				return -1;

			// Runs only when the starts are equal. Example: two spans starting 10:00 and ending
			// 10:05 and 10:03; the one ending 10:03 sorts first.
			return x.RecordEnd == y.RecordEnd ? 0 : x.RecordEnd.CompareTo( y.RecordEnd );
		}

  /// <summary>
  /// Обрезает последовательность по времени.
  /// </summary>
  /// <returns> Список обрезанных последовательностей, за исключением получившихся в результат следовательностей,
  /// в которых было менее 1 секунды записи.</returns>
  public static List<CameraSequence> Truncate( List<CameraSequence> sequences, DateTime timeFrom, DateTime timeTo )
		{
			if ( sequences == null )
				throw new ArgumentNullException();

			var result = new List<CameraSequence>();

			foreach ( var sequence in sequences )
			{
				// Spans that come back null (null input, or under one second after trimming) are
				// dropped; the rest keep their input order.
				var truncatedSequence = Truncate( sequence, timeFrom, timeTo );
				if ( truncatedSequence != null )
					result.Add( truncatedSequence );
			}

			return result;
		}

  /// <summary>
  /// Обрезает последовательность по времени
  /// </summary>
  /// <returns> Обрезанную последовательность или null в том случае, если получившаяся последовательность содержит менее 1 секунды записи.</returns>
  public static CameraSequence Truncate( CameraSequence sequence, DateTime timeFrom, DateTime timeTo )
		{
			if ( sequence == null )
				return null;

			// Works on a clone, so the caller's span keeps its original times.
			var result = (CameraSequence)sequence.Clone();
			if ( result.RecordStart < timeFrom )
				result.RecordStart = timeFrom;
			if ( result.RecordEnd > timeTo )
				result.RecordEnd = timeTo;

			// Example: 10:00:00–10:05:00 trimmed to the window 10:04:59.5–10:10:00 leaves 500 ms,
			// so null is returned. A window that misses the span entirely gives a negative
			// duration and also null.
			return (result.RecordEnd - result.RecordStart).TotalMilliseconds < 1000 ? null : result;
		}

		public static CameraSequence GetByTime( List<CameraSequence> sequences, DateTime currentTime )
		{
			if ( sequences == null )
				throw new ArgumentNullException();

			CameraSequence result = null;
			foreach ( var sequence in sequences )
			{
				// Both bounds are inclusive. When several spans contain the time, the one whose
				// end reaches furthest wins; ties keep the earlier one in the list.
				if ( currentTime >= sequence.RecordStart && currentTime <= sequence.RecordEnd )
				{
					if ( result == null || sequence.RecordEnd > result.RecordEnd )
						result = sequence;
				}
			}

			return result;
		}

		public static CameraSequence GetFirst( List<CameraSequence> sequences )
		{
			if ( sequences == null )
				throw new ArgumentNullException();

			CameraSequence result = null;
			foreach ( var sequence in sequences )
			{
				// Ties on start keep whichever came first in the list; an empty list gives null.
				if ( result == null )
					result = sequence;
				else if ( sequence.RecordStart < result.RecordStart )
					result = sequence;
			}

			return result;
		}

		public static CameraSequence GetLast( List<CameraSequence> sequences )
		{
			if ( sequences == null )
				throw new ArgumentNullException();

			CameraSequence result = null;
			foreach ( var sequence in sequences )
			{
				if ( result == null )
					result = sequence;
				else if ( sequence.RecordEnd > result.RecordEnd )
					result = sequence;
			}

			return result;
		}

		public static CameraSequence GetFirstByDirection( SequenceDirection direction, CameraSequence sequence1, CameraSequence sequence2 )
		{
			if ( sequence1 == null )
				return sequence2;

			if ( sequence2 == null )
				return sequence1;

			// Forward picks the earlier start and Backward picks the later end; ties, and any
			// other direction value, return sequence1.
			return (direction == SequenceDirection.Forward && sequence1.RecordStart > sequence2.RecordStart) ||
				(direction == SequenceDirection.Backward && sequence1.RecordEnd < sequence2.RecordEnd) ? sequence2 : sequence1;
		}

  /// <summary>
  /// Сортирует список последовательностей по начальному времени. Последовательности, разрыв между которыми 
  /// составляет менее 2 секунд, сливаются в одну. DiskId обнуляется.
  /// </summary>
		public static void SortAndCombineWithDiskIgnore( List<CameraSequence> sequences )
		{
			if ( sequences == null )
				throw new ArgumentNullException();

			// Sorting by start first puts every span that could merge right after its predecessor.
			sequences.Sort( CompareSequencesByTime );
			int i = 0;
			while ( i < sequences.Count )
			{
				var sequence = sequences[i];
				var previousSequence = i > 0 ? sequences[i - 1] : null;
				// Merges when the gap is at most 2000 ms, boundary included. Example: the previous
				// span ends 10:01:00 and this one starts 10:01:01.5; 10:01:01.5 minus 2 s is
				// 10:00:59.5, which is not after 10:01:00, so the two merge.
				if ( previousSequence != null && previousSequence.RecordEnd >= sequence.RecordStart.AddMilliseconds(-SEQUENCE_COMPARITION_INACCURACY_MS ) )
				{
					previousSequence.DiskID = Guid.Empty;
					if ( sequence.RecordEnd > previousSequence.RecordEnd )
						previousSequence.RecordEnd = sequence.RecordEnd;
					sequence.DiskID = Guid.Empty;

					// i is not advanced, so the next span slides into slot i and is tested against
					// the already extended previous span; this lets chains of overlapping spans
					// collapse into one.
					sequences.RemoveAt( i );
				}
				else
					++i;
			}
		}

		public static CameraSequence Search( List<CameraSequence> sequences, Guid cameraId )
		{
			if ( sequences == null )
				throw new ArgumentNullException();

			foreach ( var sequence in sequences )
			{
				// Returns the first match in list order, or null if there is none.
				if ( sequence.CameraID == cameraId )
					return sequence;
			}

			return null;
		}

		#endregion
		//-------------------

		#region PublicProperties

		public Guid CameraID { get; set; }

		public Guid DiskID { get; set; }

		public DateTime RecordStart { get; set; }

		public DateTime RecordEnd { get; set; }

		public CameraSequenceReason Reason { get; set; }

		public bool IsFinished { get; set; }

		#endregion
		//-------------------

	  private const int SEQUENCE_COMPARITION_INACCURACY_MS = 2000;
	}
}
