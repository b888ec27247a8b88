/*
 * Gives each security role two outside forms, localized display text from ToUserString and a fixed
 * GUID from ToId, and also checks GUIDs and edition availability. The 26 GUID fields are parsed
 * during static initialization and read by both ToId and IsRoleId, so the two must cover the same
 * set of values. ToId maps only from role to GUID; nothing here maps a GUID back to a role, and
 * IsRoleId only tells whether a GUID is one of the known role IDs. IsAvailableInStandard does not
 * use the GUIDs and works on the enum value alone.
 */
using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// Maps security roles to display text and to fixed GUIDs. The GUIDs identify roles outside
	/// this class, so changing one breaks the link to roles already assigned under the old value.
	/// </summary>
	public static class SecurityRoleExtension
	{

		/// <summary>
		/// Each field is parsed from a braced, mixed-case string, and Guid equality ignores that
		/// casing, so only the hex digits matter. A malformed string would make the Guid
		/// constructor throw during type initialization, and then every member of this class would
		/// fail.
		/// </summary>
		private static readonly Guid ADMINISTRATION_ID = new Guid("{2435F711-E430-4b1f-8D32-A05936524588}");
		private static readonly Guid ARCHIVE_TOOL_USAGE_ID = new Guid("{9279965A-E5F5-4e9e-BE45-5D51E76EF597}");
		private static readonly Guid ARCHIVE_EXPORT_ID = new Guid("{12D321FA-6A16-4F50-8755-605CF137CBB0}");
		private static readonly Guid VIEW_MODIFICATION_ID = new Guid("{97FACAA3-FFEB-4e83-8A9B-C5D42FC7E771}");
		private static readonly Guid RECORD_CONTROL_ID = new Guid("{F22B37AF-19B3-4876-8484-E3DC2E3EAB15}");
		private static readonly Guid HTTP_SERVER_USAGE_ID = new Guid("{34EE4D9C-FA26-4D09-931B-2286F74F6D3D}");
		private static readonly Guid LPR_EDIT_ID = new Guid("{64A9E228-530A-4AD4-A55B-9C49DB2A7FB4}");
		private static readonly Guid FR_EDIT_ID = new Guid("{AA5026D2-927B-4F01-96D4-53BC8710B117}");
		private static readonly Guid WNR_EDIT_ID = new Guid("{61F107C1-E185-4E19-9551-DA9397F61D96}");
		private static readonly Guid USER_ACTION_EXECUTION_ID = new Guid("{3F82AB22-9AAC-452E-B990-D1BAD3B2D957}");
		private static readonly Guid WEB_ARCHIVE_EXPORT_ID = new Guid("{70343D0B-6079-4C77-BC45-6902422BC18A}");
		private static readonly Guid ALARM_JOURNAL_ID = new Guid("{6FD6F0C9-D1A2-4F2C-B8A3-6C7C19158AC5}");
		private static readonly Guid ALARM_MONITOR_ID = new Guid("{B9546C33-E51B-4ED5-85AC-61D342DFD7BB}");
		private static readonly Guid ARCHIVE_SEARCH_ID =new Guid("{5E454515-6B1C-4231-A7FA-34274A4CDCD9}");
		private static readonly Guid VIEW_INTERACTIVE_MAPS_ID =new Guid("{328BA117-5166-4C38-BE03-6982C732808C}");
		private static readonly Guid SYNCHRONOUS_ARCHIVE_ID =new Guid("{01360B0C-1FF9-4361-BABB-0B9889735471}");
		private static readonly Guid SCREENSHOT_EXPORT_ID =new Guid("{0FF6C39A-E22A-4262-BA1B-D001880758B9}");
		private static readonly Guid COUNTER_ID = new Guid("{6016E133-EABF-4DD1-8150-3AA8812E0AEA}");
		private static readonly Guid QUEUE_ID = new Guid("{D3278052-3430-4B5C-B76D-92D9D99D7F8E}");
		private static readonly Guid POS_MANAGER_ID = new Guid("{2E002EB6-DA8D-4EBC-9648-19391280E26A}");
        private static readonly Guid LPR_ID = new Guid("{B8162ECF-250E-4BD0-83F3-4C3415992133}");
        private static readonly Guid FR_ID = new Guid("{D92DAF4E-697E-473B-8278-EBCB301E39E3}");
        private static readonly Guid HEATMAP_ID = new Guid("{443600D4-9B8F-4E3F-929E-4FADFD626E22}");
        private static readonly Guid DASHBOARDS_ID = new Guid("{B23E9B43-F693-4767-92BF-749649C8BEFC}");
        private static readonly Guid SEND_AUDIO_ID = new Guid("{A6F20DE2-FE72-4480-90DA-917E533BC03A}");
        /// <summary>
        /// Last of the role IDs; a new role needs a field here, a branch in ToId and an entry in
        /// IsRoleId, or ToId gives it WNR_EDIT_ID and it cannot be told apart from WNREdit.
        /// </summary>
        private static readonly Guid INTERACTIVE_MAPS_EDIT_ID = new Guid("{B24318A4-35BE-42C1-9B0B-E9A564E2A6E3}");

        /// <summary>
        /// Unlisted roles give "?".
        /// </summary>
        public static string ToUserString(this SecurityRole role)
		{
            // The switch covers 26 roles, WNREdit included, in a case order that differs from
            // ToId's branch order; order means nothing in either, since each value matches one
            // case. The text comes from localized resources and can change with the UI language,
            // so it must not be stored as a key; ToId gives the stable form.
            switch (role)
			{
                case SecurityRole.Administration:
                    return Properties.Resources.SecurityRole_Administration;

                case SecurityRole.ArchiveToolUsage:
                    return Properties.Resources.SecurityRole_ArchiveToolUsage;

                case SecurityRole.ViewModification:
                    return Properties.Resources.SecurityRole_ViewModification;

                case SecurityRole.RecordControl:
                    return Properties.Resources.SecurityRole_RecordControl;

                case SecurityRole.HttpServerUsage:
                    return Properties.Resources.SecurityRole_HttpServerUsage;

                case SecurityRole.LPREdit:
                    return Properties.Resources.SecurityRole_LPREdit;

                case SecurityRole.FREdit:
                    return Properties.Resources.SecurityRole_FREdit;

                case SecurityRole.WNREdit:
                    return Properties.Resources.SecurityRole_WNREdit;

                case SecurityRole.ArchiveExport:
                    return Properties.Resources.SecurityRole_ArchiveExport;

                case SecurityRole.UserActionExecution:
                    return Properties.Resources.SecurityRole_UserActionExecution;

                case SecurityRole.WebArchiveExport:
                    return Properties.Resources.SecurityRole_WebArchiveExport;
                
                case SecurityRole.AlarmJournal:
                    return Properties.Resources.SecurityRole_AlarmJournal;

                case SecurityRole.AlarmMonitor:
                    return Properties.Resources.SecurityRole_AlarmMonitor;

                case SecurityRole.ArchiveSearch:
                    return Properties.Resources.SecurityRole_ArchiveSearch;

                case SecurityRole.InteractiveMaps:
                    return Properties.Resources.SecurityRole_InteractiveMaps;
                
                case SecurityRole.SynchronousArchive:
                    return Properties.Resources.SecurityRole_SynchronousArchive;
                
                case SecurityRole.ScreenshotExport:
                    return Properties.Resources.SecurityRole_ScreenshotExport;

                case SecurityRole.Counter:
                    return Properties.Resources.SecurityRole_Counter;
                
                case SecurityRole.Queue:
                    return Properties.Resources.SecurityRole_Queue;

                case SecurityRole.PosManager:
                    return Properties.Resources.SecurityRole_PosManager;
                
                case SecurityRole.LPR:
                    return Properties.Resources.SecurityRole_LPR;
                
                case SecurityRole.FR:
                    return Properties.Resources.SecurityRole_FR;
                
                case SecurityRole.Heatmap:
                    return Properties.Resources.SecurityRole_Heatmap;
                
                case SecurityRole.Dashboards:
                    return Properties.Resources.SecurityRole_Dashboards;

                case SecurityRole.SendAudio:
                    return Properties.Resources.SecurityRole_SendAudio;
                
                case SecurityRole.InteractiveMapsEdit:
                    return Properties.Resources.SecurityRole_InteractiveMapsEdit;
            }

            // Reached by any role without a case, including undefined numeric casts, and the "?"
            // is the same in every UI language.
            return "?";
		}

		/// <summary>
		/// WNREdit has no branch of its own: it, and any role added to the enum without a branch
		/// here, falls through to WNR_EDIT_ID. A new role needs its own branch, or it silently
		/// shares the WNREdit ID.
		/// </summary>
		public static Guid ToId(this SecurityRole role)
		{
			// Branches run in order and return on the first match; each one compares against a
			// different role, so reordering them does not change any result. For example,
			// SecurityRole.Counter fails every earlier test and returns COUNTER_ID at its own
			// branch.
			if (role == SecurityRole.Administration)
				return ADMINISTRATION_ID;

			if (role == SecurityRole.ArchiveToolUsage)
				return ARCHIVE_TOOL_USAGE_ID;

			if (role == SecurityRole.ArchiveExport)
				return ARCHIVE_EXPORT_ID;

			if (role == SecurityRole.ViewModification)
				return VIEW_MODIFICATION_ID;

			if (role == SecurityRole.RecordControl)
				return RECORD_CONTROL_ID;

			if (role == SecurityRole.HttpServerUsage)
				return HTTP_SERVER_USAGE_ID;

			if (role == SecurityRole.LPREdit)
				return LPR_EDIT_ID;

			if (role == SecurityRole.FREdit)
				return FR_EDIT_ID;

			if (role == SecurityRole.UserActionExecution)
				return USER_ACTION_EXECUTION_ID;

			if (role == SecurityRole.WebArchiveExport)
				return WEB_ARCHIVE_EXPORT_ID;

			if (role == SecurityRole.AlarmJournal)
				return ALARM_JOURNAL_ID;

			if (role == SecurityRole.AlarmMonitor)
				return ALARM_MONITOR_ID;

			if (role == SecurityRole.ArchiveSearch)
				return ARCHIVE_SEARCH_ID;

			// InteractiveMaps gets the field named VIEW_INTERACTIVE_MAPS_ID, not
			// INTERACTIVE_MAPS_EDIT_ID, which belongs to InteractiveMapsEdit further down; both
			// roles are kept out of the standard edition.
			if (role == SecurityRole.InteractiveMaps)
				return VIEW_INTERACTIVE_MAPS_ID;

			if (role == SecurityRole.SynchronousArchive)
				return SYNCHRONOUS_ARCHIVE_ID;

			if (role == SecurityRole.ScreenshotExport)
				return SCREENSHOT_EXPORT_ID;

			if (role == SecurityRole.Counter)
				return COUNTER_ID;

			if (role == SecurityRole.Queue)
				return QUEUE_ID;

			if (role == SecurityRole.PosManager)
				return POS_MANAGER_ID;

			if (role == SecurityRole.LPR)
				return LPR_ID;

			if (role == SecurityRole.FR)
				return FR_ID;

			if (role == SecurityRole.Heatmap)
				return HEATMAP_ID;

			if (role == SecurityRole.Dashboards)
				return DASHBOARDS_ID;

			if (role == SecurityRole.SendAudio)
				return SEND_AUDIO_ID;

			if (role == SecurityRole.InteractiveMapsEdit)
				return INTERACTIVE_MAPS_EDIT_ID;
            
            // Because this last line catches everything left over, ToId never returns Guid.Empty
            // and never throws once the class has loaded, even for an undefined cast such as
            // (SecurityRole)999, which also gets WNR_EDIT_ID.
            return WNR_EDIT_ID;
        }

		/// <summary>
		/// The list must hold every ID above; a GUID missing from it will not be recognized as a
		/// role even if ToId returns it.
		/// </summary>
		public static bool IsRoleId(this Guid roleId)
		{
			// All 26 fields appear once, so every GUID that ToId can return passes this check.
			// Guid.Empty and any GUID that matches none of the fields give false.
			return roleId.In(ADMINISTRATION_ID,
				ARCHIVE_TOOL_USAGE_ID,
				ARCHIVE_EXPORT_ID,
				VIEW_MODIFICATION_ID,
				RECORD_CONTROL_ID,
				HTTP_SERVER_USAGE_ID,
				LPR_EDIT_ID,
				FR_EDIT_ID,
                WNR_EDIT_ID,
				USER_ACTION_EXECUTION_ID,
				WEB_ARCHIVE_EXPORT_ID,
				ALARM_JOURNAL_ID,
				ALARM_MONITOR_ID,
				ARCHIVE_SEARCH_ID,
				VIEW_INTERACTIVE_MAPS_ID,
				SYNCHRONOUS_ARCHIVE_ID,
				SCREENSHOT_EXPORT_ID, 
				COUNTER_ID,
				QUEUE_ID,
				POS_MANAGER_ID,
				LPR_ID,
				FR_ID,
				HEATMAP_ID,
				DASHBOARDS_ID,
				SEND_AUDIO_ID,
				INTERACTIVE_MAPS_EDIT_ID);
		}

		/// <summary>
		/// A blacklist: roles not listed count as available in the standard edition, so a new role
		/// is available there by default.
		/// </summary>
		public static bool IsAvailableInStandard(this SecurityRole role)
		{
			// Fourteen roles are listed here, which leaves twelve of the roles named in
			// ToUserString available in the standard edition: Administration, ArchiveToolUsage,
			// ViewModification, RecordControl, HttpServerUsage, ArchiveExport,
			// UserActionExecution, WebArchiveExport, AlarmJournal, ArchiveSearch,
			// SynchronousArchive and ScreenshotExport. AlarmJournal stays available while
			// AlarmMonitor does not.
			return role.NotIn(SecurityRole.InteractiveMaps,SecurityRole.AlarmMonitor, SecurityRole.LPREdit,SecurityRole.FREdit,SecurityRole.WNREdit,SecurityRole.Counter, SecurityRole.Queue, SecurityRole.PosManager, 
				SecurityRole.LPR, 
				SecurityRole.FR, 
				SecurityRole.Heatmap, 
				SecurityRole.Dashboards, 
				SecurityRole.SendAudio,
				SecurityRole.InteractiveMapsEdit);
		}
	}
}
