/*
 * Configures the server-side VAD analytics module, which has no settings beyond the base module,
 * so copying and equality defer to the base. New instances turn AutoAlarm on, every event is rated
 * as a notification, and events carry the VAD camera event type.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public class VADCameraModule : CameraModule
	{
		public static readonly Guid ModuleID = new Guid("{E8452A03-8797-4FEC-AD7D-7929F1D4D0D5}");
		/// <summary>
		/// VADExDeviceInfo compares card IDs against this value to pick out the shutter card.
		/// </summary>
		public const int ShutterPseudoCardID = 0x01010101;

		public override Guid ID
		{
			get { return ModuleID; }
		}

		public static string ModuleName
		{
			get { return Properties.Resources.VAD_ModuleName; }
		}

		public override bool IsServerAnalytics
		{
			get { return true; }
		}

		public override bool IsIndexable
		{
			get { return true; }
		}

		public VADCameraModule()
		{
			AutoAlarm = true;
		}

		public VADCameraModule(VADCameraModule module)
			: base(module)
		{
		}

		public override object Clone()
		{
			return new VADCameraModule(this);
		}

		public override bool Equals(object obj)
		{
			var configObj = obj as VADCameraModule;
			return (configObj != null) && base.Equals(configObj);
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		public override CameraAlarmLevel GetAlarmLevel(CameraEventInfo info)
		{
			return CameraAlarmLevel.Notification;
		}

		public override string GetModuleName()
		{
			return ModuleName;
		}

        public override CameraEventType? GetEventType()
        {
            return CameraEventType.VAD;
        }
    }
}
