/*
 * A frame that shares a ReusableBuffer by reference counting. Constructors that reuse an existing
 * buffer or frame subscribe to it, and Dispose unsubscribes. The pooled array is therefore
 * released only when the last frame over it is disposed. When the monitor flag is on, a static
 * array also counts live frames per subscriber tag, and GetStateString reports those counts. Each
 * frame must be disposed exactly once to keep both counts balanced.
 */
using System;
using System.Threading;
using System.Text;

namespace Mivolor.VMS
{
	public class RefBaseFrame : IBaseFrame, IDisposable
	{
		#region ================== PROPERTIES ==================

		public DateTime Time { get; set; }

		#endregion

		#region ================== STATIC ==================

		/// <summary>
		/// The array has one slot per RefFrameSubscriber value and is indexed by the enum's integer
		/// value. This requires the enum values to run from zero without gaps.
		/// </summary>
		private static int[] _subscriberCounts = new int[Enum.GetValues(typeof(RefFrameSubscriber)).Length];

		public static string GetStateString()
		{
			var sb = new StringBuilder();
			for (var i = 0; i < _subscriberCounts.Length; i++)
			{
				var count = _subscriberCounts[i];
				if (count > 0)
					sb.Append(String.Format("[{0}:{1}] ", (RefFrameSubscriber)i, count));
			}
			return sb.ToString();
		}

		#endregion

		#region ================== PRIVATE ==================

		private ReusableBuffer _buffer;
		private RefFrameSubscriber _subscriber;

		#endregion

		#region ================== PUBLIC ==================

		public RefBaseFrame(int length)
		{
			if (length < 0)
				throw new ArgumentOutOfRangeException();

			// A newly created buffer already holds one subscription from its own constructor,
			// which this frame takes over.
			_buffer = ReusableBuffer.CreateInStorage(length);
			_subscriber = RefFrameSubscriber.Default;
			if (GlobalAppFlags.EnableRefFrameMonitor)
				Interlocked.Increment(ref _subscriberCounts[(int)RefFrameSubscriber.Default]);
		}

		public RefBaseFrame(ReusableBuffer buffer, bool useCopy)
		{
			if (buffer == null)
				throw new ArgumentNullException();

			_buffer = buffer;
			_subscriber = RefFrameSubscriber.Default;
			// With useCopy false, the frame takes over the caller's existing subscription. With
			// true, it adds its own, so the caller keeps its share and must release it separately.
			if (useCopy)
				_buffer.Subscribe();
			if (GlobalAppFlags.EnableRefFrameMonitor)
				Interlocked.Increment(ref _subscriberCounts[(int)RefFrameSubscriber.Default]);
		}

		public RefBaseFrame(byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException();

			// The caller's array is wrapped without copying and is never returned to a pool. The
			// frame is tagged NS.
			_buffer = ReusableBuffer.CreateNoStorage(data);
			_subscriber = RefFrameSubscriber.NS;
			if (GlobalAppFlags.EnableRefFrameMonitor)
				Interlocked.Increment(ref _subscriberCounts[(int)RefFrameSubscriber.NS]);
		}

		protected RefBaseFrame(RefBaseFrame frame, RefFrameSubscriber subsciber)
		{
			if (frame == null)
				throw new ArgumentNullException();

			this.Time = frame.Time;
			_buffer = frame._buffer;
			// The new frame shares the source's buffer and adds a subscription, so disposing
			// either frame leaves the data valid for the other.
			_buffer.Subscribe();
			_subscriber = subsciber;
			if (GlobalAppFlags.EnableRefFrameMonitor)
				Interlocked.Increment(ref _subscriberCounts[(int)subsciber]);
		}

		public int GetCapacity()
		{
			return _buffer.Capacity;
		}

		public int GetLength()
		{
			return _buffer.Length;
		}
		
		/// <summary>
		/// For a pooled buffer the returned array can be longer than GetLength, so only the first
		/// GetLength bytes are valid.
		/// </summary>
		public byte[] GetData()
		{
			return _buffer.Data;
		}
		
		public virtual RefBaseFrame CreateReferenceCopy(RefFrameSubscriber subsciber)
		{
			return new RefBaseFrame(this, subsciber);
		}

		public virtual void Dispose()
		{
			_buffer.UnSubscribe();
			// The decrement uses the tag recorded at construction. The counts stay balanced only
			// if EnableRefFrameMonitor does not change between construction and Dispose.
			if (GlobalAppFlags.EnableRefFrameMonitor)
				Interlocked.Decrement(ref _subscriberCounts[(int)_subscriber]);
		}

		#endregion

	}
}
