/*
 * Holds playback speed limits and thresholds for archive video. IFramesOnlySpeed is the only value
 * that can change at run time, and its setter ignores values below 2.0.
 */
namespace Mivolor.VMS
{
	public static class ArchiveSpeedConstants
	{
		public const double MinSpeed = 0.2;
		public const double MaxUserSpeed = 64.0;
		public const double MaxAlgorithmSpeed = 128.0;
		public const double NormalSpeed = 1.0;
		public const double NoAnalyticsSpeed = 4.0;

		private static double _iFramesOnlySpeed = 16.0;
		public static double IFramesOnlySpeed
		{
			get { return _iFramesOnlySpeed; }
			set { if (value >= 2.0) _iFramesOnlySpeed = value; }
		}

		public const double EverySecondIFrameSpeed = 60.0;

		/// <summary>
		/// The thresholds are checked from the highest down. For example, 100 gives 2, 80 gives 1,
		/// and 79.9 gives 0.
		/// </summary>
		public static int GetIFrameCountToSkip(double speed)
		{
			if (speed >= 112.0) return 3;
			if (speed >= 96.0) return 2;
			if (speed >= 80.0) return 1;
			return 0;
		}
	}
}
