/*
 * Holds a start and an end time in either order and tests whether a moment falls inside.
 * GetRealStart and GetRealEnd sort the two ends, so Matches works even when they are swapped.
 */
using System;

namespace Mivolor.VMS
{
	[System.Serializable]
	public class DateTimePeriod : System.ICloneable
	{
		public DateTime PeriodStart { get { return _periodStart; } set { _periodStart = value; } }
		public DateTime PeriodEnd { get { return _periodEnd; } set { _periodEnd = value; } }

		public DateTimePeriod()
		{}

		public DateTimePeriod(DateTime periodStart, DateTime periodEnd)
		{
			PeriodStart	= periodStart;
			PeriodEnd	= periodEnd;
		}

		public DateTimePeriod(DateTimePeriod period)
		{
			Kernel.ThrowIfNull(period);
			PeriodStart	= period.PeriodStart;
			PeriodEnd	= period.PeriodEnd;
		}

		public object Clone()
		{
			return new DateTimePeriod(this);
		}

		public override bool Equals(object obj)
		{
			// Equality compares the stored ends as given, so 10:00–12:00 and 12:00–10:00 differ
			// even though Matches treats them alike.
			if (this == obj) { return true; }
			if ((obj == null) || (GetType() != obj.GetType())) { return false; }
			DateTimePeriod x = (DateTimePeriod)obj;
			return (PeriodStart == x.PeriodStart) && (PeriodEnd == x.PeriodEnd);
		}

		public override int GetHashCode()
		{
			// Hashing only the start keeps equal periods on equal hashes.
			return PeriodStart.GetHashCode();
		}

		public bool Matches(DateTime time)
		{
			// Both ends are inclusive.
			return (time >= GetRealStart()) && (time <= GetRealEnd());
		}

		public DateTime GetRealStart()
		{
			return (PeriodStart <= PeriodEnd) ? PeriodStart : PeriodEnd;
		}

		public DateTime GetRealEnd()
		{
			return (PeriodStart <= PeriodEnd) ? PeriodEnd : PeriodStart;
		}

		private DateTime			_periodStart;
		private DateTime			_periodEnd;
	}
}
