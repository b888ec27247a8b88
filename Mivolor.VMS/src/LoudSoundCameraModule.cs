/*
 * Camera module for server-side loud-sound analysis with a Level setting, reporting LoudSound as
 * its event type. New instances switch on the base automatic alarm with a five-minute period. The
 * copy constructor sets only Level here and leaves everything else to the base copy constructor.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public class LoudSoundCameraModule : CameraModule
	{
		public static readonly Guid ModuleID = new Guid("{C2FE9E98-F5DB-4C13-AE6D-5166A7D22B55}");

		public static string ModuleName
		{
			get { return Properties.Resources.LoudSoundCameraModule_ModuleName; }
		}

		public override Guid ID
		{
			get { return ModuleID; }
		}

		public override bool IsServerAnalytics
		{
			get { return true; }
		}

		public override bool IsIndexable
		{
			get { return false; }
		}

		/// <summary>
		/// Defaults to 1000; the setter accepts any value without a range check.
		/// </summary>
		private int _level = 1000;

		public int Level
		{
			get { return _level; }
			set { _level = value; }
		}

		/// <summary>
		/// 5 * 60 gives 300 seconds.
		/// </summary>
		private const int DEFAULT_AUTO_ALARM_SECONDS = 5 * 60;

		public LoudSoundCameraModule()
		{
			AutoAlarm = true;
			AutoAlarmSeconds = DEFAULT_AUTO_ALARM_SECONDS;
		}

		public LoudSoundCameraModule(LoudSoundCameraModule config)
			: base(config)
		{
			Level = config.Level;
		}

		public override object Clone()
		{
			return new LoudSoundCameraModule(this);
		}

		public override bool Equals(object obj)
		{
			var other = obj as LoudSoundCameraModule;

			return
				other != null &&
				base.Equals(other) &&
				Level == other.Level;
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		public override CameraEventType? GetEventType()
		{
			return CameraEventType.LoudSound;
		}

		public override string GetModuleName()
		{
			return ModuleName;
		}
	}
}
