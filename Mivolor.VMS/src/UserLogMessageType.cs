/*
 * Enumerates kinds of user actions as log message types. Each is pinned to an explicit integer
 * from 0 to 60, with no gaps or duplicates. Members are grouped by area, such as sessions,
 * archive, reports, PTZ, camera management and analytics.
 */
namespace Mivolor.VMS
{
	/// <summary>
	/// Because every value is written out, reordering members leaves their numbers unchanged.
	/// Renumbering one changes what any stored or transmitted integer maps to.
	/// </summary>
	public enum UserLogMessageType
	{
		LogIn = 0,
		LogOut = 1,
		LogInErrorCredentials = 2,
		LogInErrorPolicy = 3,

		LifeView = 4,
		ArchiveRead = 5,
		ArchiveExport = 6,

		CounterReport = 7,
		CounterSummaryReport = 8,

		HeatmapReport = 9,

		QueueReport = 10,

		FRCounterReport = 11,

		AddObject = 12,
		EditObject = 13,
		DeleteObject = 14,

		StartForcedRecord = 15,
		StopForcedRecord = 16,

		PosReport = 17,
		PosReceiptReport = 18,
		PosReceiptLinesReport = 19,

		PtzMove = 20,
		PtzZoom = 21,
		PtzFocusOperation = 22,
		PtzIrisOperation = 23,
		PtzSetPresetOperation = 24,
		PtzClearPresetOperation = 25,
		PtzCallPresetOperation = 26,

		AddHostToDomain = 27,
		RemoveHostFromDomain = 28,

		GetInteractiveMapImage = 29,
		SaveInteractiveMapImage = 30,

		SwitchToBaseStream = 31,
		DisableFrameSkipping = 32,

		ArchiveObjectSearch = 33,
		ArchiveEventSearch = 34,

		CameraDetector = 35,
		InitLogReader = 36,
		ActiveDirectorySearch = 37,
		PingCamera = 38,

		ExecuteScriptAction = 39,
		
		ResetCounterState = 40,
		ResetFRAnalyticsState = 41,
		ExecuteUserAction = 42,

		SetActiveDomeAutomatic = 43,
		PauseActiveDome = 44,

		FindFRFaces = 45,
		FindFRPersonsInDB = 46,

		AddCameraEvent = 47,
		UpdateCameraEvent = 48,
		DeleteCameraEvent = 49,

		SaveCameraTestConfig = 50,
		BuildCameraTestReport = 51,

		SaveCounterCommonConfig = 52,

		DisconnectUserSessions = 53,

		CameraChangePassword = 54,
		CameraReboot = 55,
		CameraSetConfiguration = 56,
		CameraResetSettings = 57,

		InitTwoWayAudio = 58,

		DeleteLPRInsideInfo = 59,

		/// <summary>
		/// The highest value is 60, so a member added after it would take 61 to keep the sequence
		/// gapless.
		/// </summary>
		BuildUserLogReport = 60,
	}
}
