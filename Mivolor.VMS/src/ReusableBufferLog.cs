/*
 * Logs slow buffer operations. When the debug log is enabled at Debug level, each operation that
 * takes 50 ms or more is written as a "name:ms " entry. A timestamp header starts a new line at
 * most once every 10 seconds. GetCurrentTime returns MinValue when logging is off, so callers skip
 * reading the clock.
 */
using System;

namespace Mivolor.VMS
{
	internal static class ReusableBufferLog
	{
		#region ================== STATIC ==================

		private const string SOURCE_NAME = "ReusableBuffer";

		private static object _syncRoot = new object();
		private static DateTime _lastTimeWrite = DateTime.MinValue;
		private static DebugLog _debugLog = new DebugLog(SOURCE_NAME);
		/// <summary>
		/// The flag is computed once at type initialization, so later changes to the log level are
		/// not seen.
		/// </summary>
		private static bool _isEnabled = (_debugLog.IsEnabled && (GlobalAppFlags.DebugLogLevel == LogMessageType.Debug));

		#endregion

		#region ================== PUBLIC ==================

		public static DateTime GetCurrentTime()
		{
			if (_isEnabled)
				return DateTime.Now;
			return DateTime.MinValue;
		}

		public static void WriteProcessInfo(String name, DateTime startTime)
		{
			if (_isEnabled)
			{
				var processiongPeriodMs = (DateTime.Now - startTime).TotalMilliseconds;
				if (processiongPeriodMs >= 50)
				{
					// The check is made outside the lock to keep the common path cheap, then
					// repeated inside it so that concurrent writers add only one header.
					if (Kernel.ElapcedOrNotSetSeconds(_lastTimeWrite, 10))
					{
						lock (_syncRoot)
						{
							if (Kernel.ElapcedOrNotSetSeconds(_lastTimeWrite, 10))
							{
								// Every header except the first starts on a new line.
								if (_lastTimeWrite != DateTime.MinValue)
									_debugLog.WriteNoFormating(Environment.NewLine);
								_debugLog.WriteNoFormating(String.Format("[{0}] ", DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff")));
								_lastTimeWrite = DateTime.Now;
							}
						}
					}
					// The entry is written outside the lock, for example "createB:73 ".
					_debugLog.WriteNoFormating(String.Format("{0}:{1:f0} ", name, processiongPeriodMs));
				}
			}
		}

		#endregion
	}
}
