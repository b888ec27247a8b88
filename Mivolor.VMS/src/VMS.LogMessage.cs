/*
 * Turns log message sources and log message types into localized display text for the user.
 */
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	public static class LogMessageSourceExtension
	{
		/// <summary>
		/// Each source is tested in turn. Any source without a branch here, including one added to
		/// the enum later, shows the shared unknown text.
		/// </summary>
		public static string ToUserString(this LogMessageSource type)
		{
			if (type == LogMessageSource.Server)
				return Resources.LogMessageSource_Server;

			if (type == LogMessageSource.Camera)
				return Resources.LogMessageSource_Camera;

			if (type == LogMessageSource.DiskWriter)
				return Resources.LogMessageSource_DiskWriter;

			if (type == LogMessageSource.RemoteAccess)
				return Resources.LogMessageSource_RemoteAccess;

			if (type == LogMessageSource.DiskControl)
				return Resources.LogMessageSource_DiskControl;

			if (type == LogMessageSource.SequenceManager)
				return Resources.LogMessageSource_SequenceManager;

			if (type == LogMessageSource.CameraManager)
				return Resources.LogMessageSource_CameraManager;

			if (type == LogMessageSource.User)
				return Resources.LogMessageSource_User;

			if (type == LogMessageSource.ScriptManager)
				return Resources.LogMessageSource_ScriptManager;

			if (type == LogMessageSource.HttpServer)
				return Resources.LogMessageSource_HttpServer;

			if (type == LogMessageSource.DriveConnectionManager)
				return Resources.LogMessageSource_DriveConnectionManager;

			if (type == LogMessageSource.ScheduleManager)
				return Resources.LogMessageSource_ScheduleManager;

			return Resources.EnumExtensions_shared_Unknown;
		}
	}

	public static class LogMessageTypeExtension
	{
		/// <summary>
		/// Only Debug, Warning and Error are tested. Every other value, Information among them,
		/// gets the Information text, so unlike the source texts there is no unknown fallback.
		/// </summary>
		public static string ToUserString(this LogMessageType type)
		{
			if (type == LogMessageType.Debug)
				return Resources.LogMessageType_Debug;

			if (type == LogMessageType.Warning)
				return Resources.LogMessageType_Warning;

			if (type == LogMessageType.Error)
				return Resources.LogMessageType_Error;

			return Resources.LogMessageType_Information;
		}
	}
}
