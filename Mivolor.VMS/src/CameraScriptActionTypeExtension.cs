/*
 * Defines the actions a camera rule can perform and converts between each action and its display
 * label. ToUserString maps a value to a string from the generated resource class. FromUserString
 * walks every enum value and compares that value's label with the given text, so the two stay
 * inverse only while the labels are distinct. CanBeUsedInScripts filters out the four
 * report-export actions where scripts are involved.
 */
using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Members are numbered implicitly by position, from SendSms = 0 to RunSql = 31, so inserting
    /// or reordering members changes the number of every later member and the order in which
    /// FromUserString tries them.
    /// </summary>
    public enum CameraScriptActionType
    {
        SendSms,
        SendEmail,
        RunApplication,
        OpenCameraUrl,
        StartRecord,
        StopRecord,
        Alarm,
        Notification,
        DisableFrameSkipping,
        SaveFrame,
        UploadFrameToFtp,
        SwitchToBaseStream,
        SetIORelayPort,
        Pause,
        TcpRequest,
        CallPtzPreset,
        WiegandRequest,
        ExecuteCode,
        ExportLPRReport,
        OpenIntercomLock,
        SendToMessenger,
        DashboardSummary,
        PlayAudioFile,
        External,
        ExportCounterReport,
        ExportAlarmReport,
        SendIORelayImpulse,
        SetAnalyticsModuleState,
        ExportFRAnalyticsReport,
        SetIOCameraPort,
        SendIOCameraImpulse,
        RunSql
    }

    /// <summary>
    /// Localized labels for rule actions; FromUserString reverses them by scanning every enum
    /// value.
    /// </summary>
    public static class CameraScriptActionTypeExtension
    {
        /// <summary>
        /// Each call reads the label from the resources again, so the text follows whatever culture
        /// the resource class resolves at that moment; nothing is cached here.
        /// </summary>
        public static string ToUserString(this CameraScriptActionType type)
        {
            switch (type)
            {
                case CameraScriptActionType.SendSms: return Properties.Resources.CameraScriptActionType_SendSms;
                case CameraScriptActionType.SendEmail: return Properties.Resources.CameraScriptActionType_SendEmail;
                // Resource keys do not always echo the member name: RunApplication reads
                // RunServerApplication, OpenCameraUrl reads OpenUrl and SaveFrame reads
                // SaveFrameToDisk, so renaming a member or a key means keeping this mapping in
                // step by hand.
                case CameraScriptActionType.RunApplication: return Properties.Resources.CameraScriptActionType_RunServerApplication;
                case CameraScriptActionType.OpenCameraUrl: return Properties.Resources.CameraScriptActionType_OpenUrl;
                case CameraScriptActionType.StartRecord: return Properties.Resources.CameraScriptActionType_StartRecord;
                case CameraScriptActionType.StopRecord: return Properties.Resources.CameraScriptActionType_StopRecord;
                case CameraScriptActionType.Alarm: return Properties.Resources.CameraScriptActionType_Alarm;
                case CameraScriptActionType.Notification: return Properties.Resources.CameraScriptActionType_Notification;
                case CameraScriptActionType.DisableFrameSkipping: return Properties.Resources.CameraScriptActionType_DisableFrameSkipping;
                case CameraScriptActionType.SaveFrame: return Properties.Resources.CameraScriptActionType_SaveFrameToDisk;
                case CameraScriptActionType.UploadFrameToFtp: return Properties.Resources.CameraScriptActionType_UploadFrameToFtp;
                case CameraScriptActionType.SwitchToBaseStream: return Properties.Resources.CameraScriptActionType_SwitchToBaseStream;
                case CameraScriptActionType.SetIORelayPort: return Properties.Resources.CameraScriptActionType_SetIORelayPort;
                case CameraScriptActionType.Pause: return Properties.Resources.CameraScriptActionType_Pause;
                case CameraScriptActionType.TcpRequest: return Properties.Resources.CameraScriptActionType_TcpRequest;
                case CameraScriptActionType.CallPtzPreset: return Properties.Resources.CameraScriptActionType_CallPtzPreset;
                case CameraScriptActionType.WiegandRequest: return Properties.Resources.CameraScriptActionType_WiegandRequest;
                case CameraScriptActionType.ExecuteCode: return Properties.Resources.CameraScriptActionType_ExecuteCode;
                case CameraScriptActionType.ExportLPRReport: return Properties.Resources.CameraScriptActionType_ExportLPRReport;
                case CameraScriptActionType.OpenIntercomLock: return Properties.Resources.CameraScriptActionType_OpenIntercomLock;
                case CameraScriptActionType.SendToMessenger: return Properties.Resources.CameraScriptActionType_SendToMessenger;
                case CameraScriptActionType.DashboardSummary: return Properties.Resources.CameraScriptActionType_DashboardSummary;
                case CameraScriptActionType.PlayAudioFile: return Properties.Resources.CameraScriptActionType_PlayAudioFile;
                case CameraScriptActionType.External: return Properties.Resources.CameraScriptActionType_External;
                case CameraScriptActionType.ExportCounterReport: return Properties.Resources.CameraScriptActionType_ExportCounterReport;
                case CameraScriptActionType.ExportAlarmReport: return Properties.Resources.CameraScriptActionType_ExportAlarmReport;
                case CameraScriptActionType.SendIORelayImpulse: return Properties.Resources.CameraScriptActionType_SendIORelayImpulse;
                case CameraScriptActionType.SetAnalyticsModuleState: return Properties.Resources.CameraScriptActionType_SetAnalyticsModuleState;
                case CameraScriptActionType.ExportFRAnalyticsReport: return Properties.Resources.CameraScriptActionType_ExportFRAnalyticsReport;
                case CameraScriptActionType.SetIOCameraPort: return Properties.Resources.CameraScriptActionType_SetIOCameraPort;
                case CameraScriptActionType.SendIOCameraImpulse: return Properties.Resources.CameraScriptActionType_SendIOCameraImpulse;
                case CameraScriptActionType.RunSql: return Properties.Resources.CameraScriptActionType_RunSql;
                // Values not listed here show as "?".
                default: return "?";
            }
        }

        /// <summary>
        /// The first type whose label matches case-insensitively in the current culture wins; it
        /// returns null when nothing matches.
        /// </summary>
        public static CameraScriptActionType? FromUserString(string userString)
        {
            // Enum.GetValues yields the members sorted by value, here 0 through 31, and each step
            // calls ToUserString, so one lookup costs up to 32 resource reads; if two members
            // share a label, the lower-numbered one wins because the loop returns on the first
            // match.
            foreach (CameraScriptActionType type in Enum.GetValues(typeof(CameraScriptActionType)))
            {
                // Every unlisted value yields "?", so the input "?" returns the first such value
                // in enum order.
                if (string.Compare(type.ToUserString(), userString, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return type;
            }
            // Reached for any text that matches no label, for example an empty string or a label
            // produced while the resources returned different text; callers get null rather than
            // an exception and must check for it.
            return null;
        }

        /// <summary>
        /// The report-export actions are excluded from scripts; every other type is allowed.
        /// </summary>
        public static bool CanBeUsedInScripts(this CameraScriptActionType type) =>
            type.NotIn(
                CameraScriptActionType.ExportLPRReport,
                CameraScriptActionType.ExportCounterReport,
                CameraScriptActionType.ExportAlarmReport,
                CameraScriptActionType.ExportFRAnalyticsReport);
    }
}
