/*
 * A cancellation flag set either by Cancel or through an optional external manual-reset event;
 * IsCanceled polls the event without blocking.
 */
using System;
using System.Threading;

namespace Mivolor.VMS
{
	public class SimpleCancelToken
	{
		private ManualResetEvent _cancelEvent;
		private bool _isCanceled;

		public bool IsCanceled
		{
			get
			{
				// Copying the field lets UnlinkFromMRE clear it on another thread without this
				// check dereferencing null.
				var ce = _cancelEvent;
				try
				{
					return ( _isCanceled || ( ce != null && ce.WaitOne( 0, true ) ) );
				}
				catch( Exception ex )
				{
					// A disposed event is dropped and treated as cancellation. Any other failure
					// also reports cancellation.
					if( ex is ObjectDisposedException )
					{
						UnlinkFromMRE();
					}
					// something doesn`t work, but we...
					return true; // ..signal about cancellation
				}
			}
		}
		//

		public SimpleCancelToken()
		{
		}
		public SimpleCancelToken( bool isCanceled )
		{
			_isCanceled = isCanceled;
		}
		public SimpleCancelToken( ManualResetEvent cancelEvent )
		{
			_cancelEvent = cancelEvent;
		}

		public void Reset()
		{
			// Resetting the external event also clears it for every other holder of that event.
			_isCanceled = false;
			try
			{
				if( _cancelEvent != null )
					_cancelEvent.Reset();
			}
			catch( Exception ex )
			{
				if( ex is ObjectDisposedException )
				{
					UnlinkFromMRE();
				}
			}
		}
		public void Cancel()
		{
			_isCanceled = true;
		}
		public void UnlinkFromMRE()
		{
			_cancelEvent = null;
		}
	}
}
