/*
 * Represents one entry in the user action log, with the user's ID, a time, an entry type and
 * free-text description, and turns each entry type into localized display text. Description never
 * holds null, because both the field initializer and the setter use an empty string instead.
 * Copying goes through the copy constructor, which lets the base object copy its state first.
 * Equals adds the four message fields on top of the base comparison.
 */
using System;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    [Serializable]
	public class UserLogMessage : BaseObject
	{
		public Guid UserID { get; set; }

		public DateTime Time { get; set; }

		public UserLogMessageType Type { get; set; }

		public String Description
		{
			get { return _description; }

			// Null is stored as an empty string, so a description set to null compares equal to
			// one that was never set.
			set { _description = value ?? String.Empty; }
		}


        private String _description = String.Empty;

        public UserLogMessage () {
        }

        /// <summary>
        /// The base constructor copies the inherited state first; then the four fields are copied
        /// through their properties. Strings are immutable in .NET, so the copy can refer to the
        /// same Description instance.
        /// </summary>
        public UserLogMessage (UserLogMessage message) : base (message)
        {
            Kernel.ThrowIfNull (message);

            UserID = message.UserID;
            Time = message.Time;
            Type = message.Type;
            Description = message.Description;
        }

        public override bool Equals (Object obj)
        {
            // The user, time, type and description are compared only when the base comparison
            // succeeds.
            if (!base.Equals (obj))
                return false;

            UserLogMessage other = (UserLogMessage) obj;

            // DateTime equality compares ticks only and ignores Kind, so a UTC time and a local
            // time with the same ticks are equal here. String == is ordinal and case-sensitive.
            return UserID == other.UserID && Time == other.Time && Type == other.Type && Description == other.Description;
        }

        public override int GetHashCode ()
        {
            // Hashes only the inherited ID; the user, time, type and description do not affect it.
            return ID.GetHashCode ();
        }

        public override Object Clone ()
        {
            return new UserLogMessage (this);
        }
    }


	public static class UserLogMessageTypeExtension
	{
        /// <summary>
        /// Each listed type returns the resource entry named after it. Any value without a case,
        /// including a number outside the enum, gets the shared unknown text, which is the same
        /// fallback the counter reset period text uses. Adding an enum value therefore needs both a
        /// case here and a resource entry, or it shows as unknown.
        /// </summary>
        public static string ToUserString(this UserLogMessageType type)
        {
            switch (type)
            {
                // The four sign-in entries keep successful and failed log-ins apart, and split
                // failures by credentials and by policy, each with its own text.
                case UserLogMessageType.LogIn:
                    return Resources.UserLogMessageType_LogIn;
                case UserLogMessageType.LogOut:
                    return Resources.UserLogMessageType_LogOut;
                case UserLogMessageType.LogInErrorCredentials:
                    return Resources.UserLogMessageType_LogInErrorCredentials;
                case UserLogMessageType.LogInErrorPolicy:
                    return Resources.UserLogMessageType_LogInErrorPolicy;
                case UserLogMessageType.LifeView:
                    return Resources.UserLogMessageType_LifeView;
                case UserLogMessageType.ArchiveRead:
                    return Resources.UserLogMessageType_ArchiveRead;
                case UserLogMessageType.ArchiveExport:
                    return Resources.UserLogMessageType_ArchiveExport;
                // Each report kind has its own entry, so log readers can tell the counter,
                // summary, heatmap, queue and FR counter reports apart.
                case UserLogMessageType.CounterReport:
                    return Resources.UserLogMessageType_CounterReport;
                case UserLogMessageType.CounterSummaryReport:
                    return Resources.UserLogMessageType_CounterSummaryReport;
                case UserLogMessageType.HeatmapReport:
                    return Resources.UserLogMessageType_HeatmapReport;
                case UserLogMessageType.QueueReport:
                    return Resources.UserLogMessageType_QueueReport;
                case UserLogMessageType.FRCounterReport:
                    return Resources.UserLogMessageType_FRCounterReport;
                // Adding, editing and deleting objects are logged as three separate types rather
                // than one with a description.
                case UserLogMessageType.AddObject:
                    return Resources.UserLogMessageType_AddObject;
                case UserLogMessageType.EditObject:
                    return Resources.UserLogMessageType_EditObject;
                case UserLogMessageType.DeleteObject:
                    return Resources.UserLogMessageType_DeleteObject;
                case UserLogMessageType.StartForcedRecord:
                    return Resources.UserLogMessageType_StartForcedRecord;
                case UserLogMessageType.StopForcedRecord:
                    return Resources.UserLogMessageType_StopForcedRecord;
                case UserLogMessageType.PosReport:
                    return Resources.UserLogMessageType_PosReport;
                case UserLogMessageType.PosReceiptReport:
                    return Resources.UserLogMessageType_PosReceiptReport;
                case UserLogMessageType.PosReceiptLinesReport:
                    return Resources.UserLogMessageType_PosReceiptLinesReport;
                // Every PTZ operation, from movement and zoom to focus, iris and preset set, clear
                // and call, maps to its own text.
                case UserLogMessageType.PtzMove:
                    return Resources.UserLogMessageType_PtzMove;
                case UserLogMessageType.PtzZoom:
                    return Resources.UserLogMessageType_PtzZoom;
                case UserLogMessageType.PtzFocusOperation:
                    return Resources.UserLogMessageType_PtzFocusOperation;
                case UserLogMessageType.PtzIrisOperation:
                    return Resources.UserLogMessageType_PtzIrisOperation;
                case UserLogMessageType.PtzSetPresetOperation:
                    return Resources.UserLogMessageType_PtzSetPresetOperation;
                case UserLogMessageType.PtzClearPresetOperation:
                    return Resources.UserLogMessageType_PtzClearPresetOperation;
                case UserLogMessageType.PtzCallPresetOperation:
                    return Resources.UserLogMessageType_PtzCallPresetOperation;
                case UserLogMessageType.AddHostToDomain:
                    return Resources.UserLogMessageType_AddHostToDomain;
                case UserLogMessageType.RemoveHostFromDomain:
                    return Resources.UserLogMessageType_RemoveHostFromDomain;
                case UserLogMessageType.GetInteractiveMapImage:
                    return Resources.UserLogMessageType_GetInteractiveMapImage;
                case UserLogMessageType.SaveInteractiveMapImage:
                    return Resources.UserLogMessageType_SaveInteractiveMapImage;
                case UserLogMessageType.SwitchToBaseStream:
                    return Resources.UserLogMessageType_SwitchToBaseStream;
                case UserLogMessageType.DisableFrameSkipping:
                    return Resources.UserLogMessageType_DisableFrameSkipping;
                case UserLogMessageType.ArchiveObjectSearch:
                    return Resources.UserLogMessageType_ArchiveObjectSearch;
                case UserLogMessageType.ArchiveEventSearch:
                    return Resources.UserLogMessageType_ArchiveEventSearch;
                case UserLogMessageType.CameraDetector:
                    return Resources.UserLogMessageType_CameraDetector;
                case UserLogMessageType.InitLogReader:
                    return Resources.UserLogMessageType_InitLogReader;
                case UserLogMessageType.ActiveDirectorySearch:
                    return Resources.UserLogMessageType_ActiveDirectorySearch;
                case UserLogMessageType.PingCamera:
                    return Resources.UserLogMessageType_PingCamera;
                case UserLogMessageType.ExecuteScriptAction:
                    return Resources.UserLogMessageType_ExecuteScriptAction;
                case UserLogMessageType.ResetCounterState:
                    return Resources.UserLogMessageType_ResetCounterState;
                case UserLogMessageType.ResetFRAnalyticsState:
                    return Resources.UserLogMessageType_ResetFRAnalyticsState;
                case UserLogMessageType.ExecuteUserAction:
                    return Resources.UserLogMessageType_ExecuteUserAction;
                case UserLogMessageType.SetActiveDomeAutomatic:
                    return Resources.UserLogMessageType_SetActiveDomeAutomatic;
                case UserLogMessageType.PauseActiveDome:
                    return Resources.UserLogMessageType_PauseActiveDome;
                case UserLogMessageType.FindFRFaces:
                    return Resources.UserLogMessageType_FindFRFaces;
                case UserLogMessageType.FindFRPersonsInDB:
                    return Resources.UserLogMessageType_FindFRPersonsInDB;
                // Camera events get separate add, update and delete entries, in the same pattern
                // as the object entries above.
                case UserLogMessageType.AddCameraEvent:
                    return Resources.UserLogMessageType_AddCameraEvent;
                case UserLogMessageType.UpdateCameraEvent:
                    return Resources.UserLogMessageType_UpdateCameraEvent;
                case UserLogMessageType.DeleteCameraEvent:
                    return Resources.UserLogMessageType_DeleteCameraEvent;
                case UserLogMessageType.SaveCameraTestConfig:
                    return Resources.UserLogMessageType_SaveCameraTestConfig;
                case UserLogMessageType.BuildCameraTestReport:
                    return Resources.UserLogMessageType_BuildCameraTestReport;
                case UserLogMessageType.SaveCounterCommonConfig:
                    return Resources.UserLogMessageType_SaveCounterCommonConfig;
                case UserLogMessageType.DisconnectUserSessions:
                    return Resources.UserLogMessageType_DisconnectUserSessions;
                // The direct camera operations for password change, reboot, configuration and
                // settings reset each have distinct text.
                case UserLogMessageType.CameraChangePassword:
                    return Resources.UserLogMessageType_CameraChangePassword;
                case UserLogMessageType.CameraReboot:
                    return Resources.UserLogMessageType_CameraReboot;
                case UserLogMessageType.CameraSetConfiguration:
                    return Resources.UserLogMessageType_CameraSetConfiguration;
                case UserLogMessageType.CameraResetSettings:
                    return Resources.UserLogMessageType_CameraResetSettings;
                case UserLogMessageType.InitTwoWayAudio:
                    return Resources.UserLogMessageType_InitTwoWayAudio;
                case UserLogMessageType.DeleteLPRInsideInfo:
                    return Resources.UserLogMessageType_DeleteLPRInsideInfo;
                case UserLogMessageType.BuildUserLogReport:
                    return Resources.UserLogMessageType_BuildUserLogReport;

                default:
                    // Reached by any value not matched above, so a new enum member appears as
                    // unknown until a case is added.
                    return Resources.EnumExtensions_shared_Unknown;
            }
        }
	}
}
