/*
 * Holds flags for which server reports are enabled: server health, user log, camera test and
 * camera test IR control. The constructors set or copy all four flags. IsEmpty ignores the IR
 * control flag, so a config with only that flag set still counts as empty.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public class ServerReportsConfig : System.ICloneable
	{
		public bool IsServerHealthEnabled { get; set; }

		public bool IsUserLogEnabled { get; set; }

		public bool IsCameraTestEnabled { get; set; }

		public bool IsCameraTestIRControlEnabled { get; set; }

		public bool IsEmpty { get { return !IsServerHealthEnabled && !IsUserLogEnabled && !IsCameraTestEnabled; } }

		public ServerReportsConfig() { }

		public ServerReportsConfig(bool isServerHealthEnabled, bool isUserActivityEnabled, bool isCameraTestEnabled, bool isCameraTestIRControlEnabled)
		{
			IsServerHealthEnabled = isServerHealthEnabled;
			// The isUserActivityEnabled argument is the one that sets IsUserLogEnabled.
			IsUserLogEnabled = isUserActivityEnabled;
			IsCameraTestEnabled = isCameraTestEnabled;
			IsCameraTestIRControlEnabled = isCameraTestIRControlEnabled;
		}

		public ServerReportsConfig(ServerReportsConfig config)
		{
			if (config == null) throw new ArgumentNullException(); // config is null

			IsServerHealthEnabled = config.IsServerHealthEnabled;
			IsUserLogEnabled = config.IsUserLogEnabled;
			IsCameraTestEnabled = config.IsCameraTestEnabled;
			IsCameraTestIRControlEnabled = config.IsCameraTestIRControlEnabled;
		}

		public object Clone()
		{
			return new ServerReportsConfig(this);
		}
	}
}
