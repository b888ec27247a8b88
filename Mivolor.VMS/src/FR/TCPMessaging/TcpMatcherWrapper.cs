/*
 * Compares pairs of face descriptors through a matcher reached over a socket. The first Match call
 * connects, sends a CreateMatcher request with the configured algorithm and starts a background
 * keep-alive loop; later calls reuse the socket. Match, Dispose and the keep-alive loop read and
 * change the socket and the last-send time only under one lock. This keeps match requests and
 * keep-alive messages from interleaving on the wire.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace Mivolor.VMS.FR.TCPMessaging
{
	public class TcpMatcherWrapper : IFRInternalDescriptorMatcher, IDisposable
	{
		private const int TIMEOUT_MS = 10000;
		private const int KEEP_ALIVE_MS = 1000;
		private const int SLEEP_TIME_MS = 10;

		private Int32 _port;
		private FRMatcherAlgorithm _matcherAlgorithm;
		private Socket _socket;
		private DateTime _lastSendTime;
		private Object _syncRoot = new Object();

		public TcpMatcherWrapper(Int32 port, FRMatcherAlgorithm matcherAlgorithm)
		{
			_port = port;
			_matcherAlgorithm = matcherAlgorithm;
		}

		public Single Match(Byte[] descriptorA, Byte[] descriptorB)
		{
			lock (_syncRoot)
			{
				// Stamped on every match, so the keep-alive loop sends only after KEEP_ALIVE_MS
				// has passed without a match.
				_lastSendTime = DateTime.Now;

				ConnectDelayed();

				//------

				var cmParams = new TcpMatchParams(descriptorA, descriptorB);
				try
				{
					var result = TcpHelper.PerformRequest(_socket, TcpMessageType.Match, cmParams, false);
					return (Single)result;
				}
				catch
				{
					// Any request failure releases the connection before the exception is
					// rethrown.
					Dispose();

					throw;
				}
			}
		}

		public void Dispose()
		{
			lock (_syncRoot)
			{
				TcpHelper.Disconnect(ref _socket);
			}
		}
		
		private void ConnectDelayed()
		{
			if (_socket == null)
			{
				try
				{
					_socket = TcpHelper.Connect(_port);

					var cmParams = new TcpCreateMatcherParams(_matcherAlgorithm);
					TcpHelper.PerformRequest(_socket, TcpMessageType.CreateMatcher, cmParams, false);

					// The keep-alive loop runs on an asynchronously invoked delegate and is
					// started once per successful connect.
					new Action(KeepAlive).BeginInvoke(null, null);
				}
				catch
				{
					Dispose();

					throw;
				}
			}
		}

		private void KeepAlive()
		{
			while (true)
			{
				try
				{
					lock (_syncRoot)
					{
						// The loop ends only when it finds the socket field null, which it checks
						// under the same lock as the other members.
						if (_socket == null)
							break;

						//------

						if (Kernel.ElapcedOrNotSetMs(_lastSendTime, KEEP_ALIVE_MS))
						{
							TcpHelper.SendMessage(_socket, TcpMessageType.KeepAlive, null);
						}
					}
				}
				catch (Exception ex)
				{
					// Errors are logged and the loop carries on, so sending is tried again every
					// second until the socket field is null.
					DebugLog.Errors.WriteError("FR matcher keep alive problem.", ex);
				}

				//------

				Thread.Sleep(KEEP_ALIVE_MS);
			}
		}
	}
}
