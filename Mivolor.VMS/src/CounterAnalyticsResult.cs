/*
 * Holds a pair of unsigned in and out counts as a serializable value type, with an emptiness test
 * and field-by-field equality operators.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public struct CounterAnalyticsResult
	{
		#region Fields
		public uint In;
		public uint Out;
		#endregion Fields

		#region Properties
		public bool IsEmpty
		{
			// A default-constructed value has both counts at zero, so it reports empty.
			get { return (In == 0 && Out == 0); }
		}
		#endregion Properties

		public CounterAnalyticsResult(uint inValue, uint outValue)
		{
			In = inValue;
			Out = outValue;
		}

		public static bool operator ==(CounterAnalyticsResult left, CounterAnalyticsResult right)
		{
			return (left.In == right.In &&
				left.Out == right.Out);
		}

		public static bool operator !=(CounterAnalyticsResult left, CounterAnalyticsResult right)
		{
			return !(left == right);
		}
	}
}
