using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// The module of the camera's own extended analytics (CameraModelCapabilities
	/// BuiltInExtAnalytics*). Only its identity and the client version that knows it are used: older
	/// clients get cameras without it (OldVersionSupportHelper.ProcessCamera).
	/// </summary>
	public static class BuiltInExtAnalyticsCameraModule
	{
		public static readonly Guid ModuleID = new Guid("{D752D511-8FEB-4328-ADF6-3DE5FCE27685}");
		// The code names no version for this module; this is the gate of the external analytics
		// modules.
		public static readonly Version MinimumVersion = new Version(2, 4, 0, 83);
	}
}
