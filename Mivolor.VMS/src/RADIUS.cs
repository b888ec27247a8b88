using System.Collections.Generic;

namespace Mivolor.VMS
{
	/// <summary>
	/// Роли безопасности
	/// </summary>
	public enum SecurityRole
	{
		/// <summary>
		/// ROLE_ADMINISTRATION
		/// </summary>
		Administration,

		/// <summary>
		/// ROLE_ARCHIVE_TOOL_USAGE
		/// </summary>
		ArchiveToolUsage,

		/// <summary>
		/// ROLE_VIEW_MODIFICATION
		/// </summary>
		ViewModification,

		/// <summary>
		/// ROLE_RECORD_CONTROL
		/// </summary>
		RecordControl,

		/// <summary>
		/// ROLE_HTTP_SERVER_USAGE
		/// </summary>
		HttpServerUsage,

		/// <summary>
		/// ROLE_LPR_EDIT
		/// </summary>
		LPREdit,

		/// <summary>
		/// ROLE_FR_EDIT
		/// </summary>
		FREdit,

		/// <summary>
		/// ROLE_WNR_EDIT
		/// </summary>
		WNREdit,

		/// <summary>
		/// ROLE_ARCHIVE_EXPORT
		/// </summary>
		ArchiveExport,

		/// <summary>
		/// ROLE_USER_ACTION_EXECUTION
		/// </summary>
		UserActionExecution,

		/// <summary>
		/// ROLE_WEB_ARCHIVE_EXPORT
		/// </summary>
		WebArchiveExport,

		/// <summary>
		/// ROLE_ALARM_JOURNAL
		/// </summary>
		AlarmJournal,

		/// <summary>
		/// ROLE_ALARM_MONITOR
		/// </summary>
		AlarmMonitor,

		/// <summary>
		/// ROLE_ARCHIVE_SEARCH
		/// </summary>
		ArchiveSearch,

		/// <summary>
		/// ROLE_INTERACTIVE_MAPS
		/// </summary>
		InteractiveMaps,

		/// <summary>
		/// ROLE_SYNCHRONOUS_ARCHIVE
		/// </summary>
		SynchronousArchive,

		/// <summary>
		/// ROLE_SCREENSHOT_EXPORT
		/// </summary>
		ScreenshotExport,

		/// <summary>
		/// ROLE_COUNTER
		/// </summary>
		Counter,

		/// <summary>
		/// ROLE_QUEUE
		/// </summary>
		Queue,

		/// <summary>
		/// ROLE_POS_MANAGER
		/// </summary>
		PosManager,

		/// <summary>
		/// ROLE_LPR
		/// </summary>
		LPR,

		/// <summary>
		/// ROLE_FR
		/// </summary>
		FR,

		/// <summary>
		/// ROLE_HEATMAP
		/// </summary>
		Heatmap,

		/// <summary>
		/// ROLE_DASHBOARDS
		/// </summary>
		Dashboards,

		/// <summary>
		/// ROLE_SEND_AUDIO
		/// </summary>
		SendAudio,

		/// <summary>
		/// ROLE_INTERACTIVE_MAPS_EDIT
		/// </summary>
		InteractiveMapsEdit,
	}

	/// <summary>
	/// Групы Ролей безопасности
	/// </summary>
	public enum SecurityRoleGroup
	{
		/// <summary>
		/// Default member; an unset or zero value falls here, so new groups go after it.
		/// </summary>
		None,
		General,
		Archive,
		Modes,
		Web,
		Modules,
		Extended,
	}
}
