/*
 * A reference-counted byte buffer that either wraps a caller's array or rents one from
 * ReusableStorage. Each constructor starts with one subscriber, and Subscribe and UnSubscribe
 * adjust that count. When the count reaches zero, a rented array goes back to storage, and this
 * happens once. A static total of live buffers feeds RefFrameMonitor. Creation and disposal times
 * go to ReusableBufferLog.
 */
using System;
using System.Threading;

namespace Mivolor.VMS
{
	public class ReusableBuffer
	{
		#region ================== PRIVATE ==================

		/// <summary>
		/// Requests below this size get a plain allocation instead of a pooled array.
		/// </summary>
		private const int MIN_DATA_LENGTH_TO_PUT_IN_STORAGE = 1000;

		private static int _totalBufferCount;

		private int _length;
		private byte[] _data;

		private ReusableStorage _storage;
		private int _subscribers;
		private int _disposeCount;

		#endregion

		#region ================== PUBLIC ==================

		public byte[] Data
		{
			get { return _data; }
		}

		public int Capacity
		{
			// A rented array can be larger than requested, so Capacity may exceed Length, and
			// Length is the number of valid bytes.
			get { return _data.Length; }
		}

		public int Length
		{
			get { return _length; }
		}

		public byte this[int index]
		{
			get { return _data[index]; }
			set { _data[index] = value; }
		}

		#endregion

		#region ================== PUBLIC (STATIC) ==================

		public static ReusableBuffer CreateInStorage(int length)
		{
			if (length < 0)
				throw new ArgumentOutOfRangeException();

			// For example, a length of 500 gives a new byte[500] with Capacity equal to Length. A
			// length of 4000 rents from the pool, giving Capacity of at least 4000 and Length of
			// 4000, unless pooling is disabled.
			if ((length < MIN_DATA_LENGTH_TO_PUT_IN_STORAGE) || GlobalAppFlags.DisableReusableStorage)
			{
				var data = new byte[length];
				return new ReusableBuffer(data);
			}
			else
			{
				var storage = ReusableStorage.Default;
				return new ReusableBuffer(storage, length);
			}
		}

		public static ReusableBuffer CreateNoStorage(byte[] data)
		{
			return new ReusableBuffer(data);
		}

		public static int GetTotalBufferCount()
		{
			return _totalBufferCount;
		}

		#endregion

		#region ================== PUBLIC ==================

		public ReusableBuffer(ReusableStorage storage, int length)
		{
			if (storage == null)
				throw new ArgumentNullException();

			if (length < 0)
				throw new ArgumentOutOfRangeException();

			var startTime = ReusableBufferLog.GetCurrentTime();

			_storage = storage;
			_data = storage.Rent(length);
			_length = length;
			Subscribe();
			Interlocked.Increment(ref _totalBufferCount);

			ReusableBufferLog.WriteProcessInfo("createB", startTime);
		}

		public ReusableBuffer(byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException();

			var startTime = ReusableBufferLog.GetCurrentTime();

			_data = data;
			_length = data.Length;
			Subscribe();
			Interlocked.Increment(ref _totalBufferCount);

			ReusableBufferLog.WriteProcessInfo("createA", startTime);
		}

		public void Subscribe()
		{
			// After the buffer has been released, Subscribe does nothing, because the array may
			// already be back in the pool.
			if (_disposeCount == 0)
				Interlocked.Increment(ref _subscribers);
		}

		public void UnSubscribe()
		{
			var startTime = ReusableBufferLog.GetCurrentTime();

			// Only the decrement that reaches zero releases the buffer. The _disposeCount
			// increment makes sure the total count is lowered and the array returned only once.
			if ((_disposeCount == 0) && (Interlocked.Decrement(ref _subscribers) == 0))
			{
				if (Interlocked.Increment(ref _disposeCount) == 1)
				{
					Interlocked.Decrement(ref _totalBufferCount);
					// Wrapped arrays have no storage, so for them nothing is returned.
					_storage?.Return(_data);

					ReusableBufferLog.WriteProcessInfo("dispose", startTime);
				}
			}
		}

		#endregion

	}
}
