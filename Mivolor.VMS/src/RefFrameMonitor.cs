/*
 * When EnableRefFrameMonitor is set, StartIfNeed starts a background thread that writes the live
 * buffer total and the per-subscriber frame counts to a debug log once a second. StopIfNeed clears
 * the _working flag, which ends that loop. The lock makes sure a single StartIfNeed call per
 * stopped state starts a thread.
 */
using System;
using System.Threading;

namespace Mivolor.VMS
{
	internal static class RefFrameMonitorLog
	{
		public const string SourceName = "RefFrameMonitor";

		public static readonly DebugLog Default = new DebugLog(SourceName);
	}

	public static class RefFrameMonitor
	{
		#region ================== STATIC ==================

		private static object _syncRoot = new object();
		private static bool _working;

		#endregion

		#region ================== PUBLIC ==================

		public static void StartIfNeed()
		{
			if (GlobalAppFlags.EnableRefFrameMonitor)
			{
				lock (_syncRoot)
				{
					if (!_working)
					{
						_working = true;
						Start();
					}
				}
			}
		}

		public static void StopIfNeed()
		{
			if (GlobalAppFlags.EnableRefFrameMonitor)
			{
				lock (_syncRoot)
				{
					_working = false;
				}
			}
		}

		#endregion

		#region ================== PRIVATE ==================

		private static void Start()
		{
			new Thread(() =>
			{
				while (_working)
				{
					// Each line pairs ReusableBuffer's live total with RefBaseFrame's per-tag
					// counts, for example "3 [Default:2] [NS:1] ".
					RefFrameMonitorLog.Default.WriteNoFormating(
						ReusableBuffer.GetTotalBufferCount() + " " +
						RefBaseFrame.GetStateString() + Environment.NewLine);
					// The thread is a background thread, so it does not keep the process alive at
					// exit.
					Thread.Sleep(1000);
				}
			}) { IsBackground = true }.Start();
		}

		#endregion

	}
}
