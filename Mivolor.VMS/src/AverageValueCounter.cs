/*
 * Keeps a sliding window of the most recent values and returns their average. Every read and write
 * takes one lock, so threads can share an instance.
 */
using System.Collections.Generic;

namespace Mivolor.VMS
{
	public class AverageValueCounter
	{
		private int _listSize;
		private List<double> _values = new List<double>();
		private object _syncRoot = new object();

		public AverageValueCounter(int listSize = 10)
		{
			// The window size is clamped to 1..10, so 25 gives 10 and 0 gives 1.
			_listSize = listSize < 1 ? 1 : (listSize > 10 ? 10 : listSize);
		}

		public double GetAverage()
		{
			lock (_syncRoot)
			{
				double sum = 0;
				foreach (double value in _values)
				{
					// Each value is truncated toward zero before summing. For example, 2.9 and 3.4
					// average to (2 + 3) / 2 = 2.5.
					int iValue = (int) value;
					sum += iValue;
				}
				return (_values.Count == 0) ? 0 : (sum / _values.Count);
			}
		}

		public void AddValue(double value)
		{
			lock (_syncRoot)
			{
				_values.Add(value);
				// Once the window is full, the oldest value is dropped.
				if (_values.Count > _listSize)
					_values.RemoveAt(0);
			}
		}

		public void Clear()
		{
			lock (_syncRoot)
			{
				_values.Clear();
			}
		}
	}
}
