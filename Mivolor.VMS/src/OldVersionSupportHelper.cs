/*
 * Adapts data and feature checks to the version of the peer on the other side of a connection, so
 * older peers only see what they can handle. The Process methods strip modules, script parameters,
 * actions, events, fields and health values that only arrive at a given threshold, working in
 * place on the object passed in. The Operation wrappers and ProcessEvent clone first, so the
 * caller's objects stay unchanged. The Is/Are methods at the end only compare a Version with one
 * threshold. The thresholds are static readonly fields or MinimumVersion members of other classes,
 * and no other state is kept.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    /// <summary>
    /// Contains methods to fix complex objects by client version in remoting every versions integrations.
    /// Provides methods to fix old bugs.
    /// </summary>
    public static class OldVersionSupportHelper
    {
        #region Fix old versions support

        private static readonly Version PROVIDER_UPDATE_CAMERA_EVENT_VERSION = new Version(1, 9, 2, 205);
        private static readonly Version PROVIDER_GET_FR_MAIN_FACE_VERSION = new Version(1, 9, 3, 333);
        private static readonly Version ARCHIVE_EXPORT_ROLE_VERSION = new Version(1, 9, 7, 518);
        private static readonly Version FR_PROCESS_IMAGE_WITH_TIME_VERSION = new Version(1, 9, 3, 335);
        private static readonly Version FR_FIND_FACES_WITH_MATCHER_ALG_VERSION = new Version(1, 9, 5, 435);
        private static readonly Version FR_VERIFICATION_VERSION = new Version(1, 9, 7, 472);
        private static readonly Version FR_VERIFICATION_BY_FACE_VERSION = new Version(1, 9, 10, 765);
        private static readonly Version FR_ON_DEMAND_VERSION = new Version(1, 9, 7, 587);
        private static readonly Version FR_FIND_FACES_IN_DB = new Version(1, 9, 10, 781);
        private static readonly Version COUNTER_RESET_VERSION = new Version(1, 9, 7, 607);
        private static readonly Version FR_PEOPLE_ANALYTICS_VERSION = new Version(1, 9, 7, 612);
        private static readonly Version CSPE_NO_DELAY_ARCHIVE_VIDEO_RECEIVER_VERSION = new Version(1, 9, 7, 612);
        private static readonly Version ADVANCED_EDITIONS_VERSION = new Version(1, 9, 8, 652);
        private static readonly Version VIEW_PROFILE_SET_VERSION = new Version(1, 9, 8, 667);
        /// <summary>
        /// Its Revision of 6510 is used only by AreViewProfileSetsSupported, which compares the
        /// four parts one by one against this field instead of using the Version operators.
        /// </summary>
        private static readonly Version VIEW_PROFILE_EXCEPT_START_VERSION = new Version(1, 9, 8, 6510);
        private static readonly Version LPR_PROCESS_LAST_MOTION_TIME_VERSION = new Version(1, 9, 8, 673);
        private static readonly Version EXTERNAL_EVENT_TYPE_VERSION = new Version(1, 9, 8, 685);
        private static readonly Version FR_MATCHER_CREATION_VERSION = new Version(1, 9, 8, 694);
        private static readonly Version LPR_ADVANCED_TCP_MODE_VERSION = new Version(1, 9, 8, 702);
        private static readonly Version CAMERA_INPUT_PORT_EVENT_TYPE_VERSION = new Version(1, 9, 9, 712);
        private static readonly Version POS_TERMINALS_VERSION = new Version(1, 9, 9, 717);
        private static readonly Version ARCHIVE_FINISHED_STATE_VERSION = new Version(1, 9, 9, 718);
        private static readonly Version INTERACTIVE_DOME_PAUSE_VERSION = new Version(1, 9, 9, 730);
        private static readonly Version POS_EVENT_TYPE_VERSION = new Version(1, 9, 9, 736);
        private static readonly Version FLOW_COUNTER_TYPE_VERSION = new Version(1, 9, 9, 744);
        private static readonly Version USER_ACTION_EVENT_TYPE_VERSION = new Version(1, 9, 10, 782);
        private static readonly Version LPR_PASSES_VERSION = new Version(1, 9, 11, 804);
        private static readonly Version CSPE_PTZ_CONTROL_VERSION = new Version(1, 9, 11, 819);
        private static readonly Version CAMERA_ALARM_ERROR_LEVEL_VERSION = new Version(1, 9, 12, 825);
        private static readonly Version ENTERPRISE_VERSION = new Version(2, 0, 0, 65);
        private static readonly Version HOSTS_VERSION = new Version(1, 9, 14, 900);
        private static readonly Version GATE_SUPPORT_VERSION = new Version(1, 9, 12, 840);
        private static readonly Version FR_ADVANCED_TCP_MODE_VERSION = new Version(1, 9, 12, 842);
        private static readonly Version SCHEDULE_VERSION = new Version(1, 9, 13, 868);
        private static readonly Version CODE_SCRIPT_ACTION_VERSION = new Version(1, 9, 13, 865);
        /// <summary>
        /// Refers to the same Version instance as CODE_SCRIPT_ACTION_VERSION, so ExecuteCode and
        /// ExportLPRReport actions are removed below exactly the same threshold, 1.9.13.865.
        /// </summary>
        private static readonly Version EXPORT_LPR_REPORT_SCRIPT_ACTION_VERSION = CODE_SCRIPT_ACTION_VERSION;
        private static readonly Version FR_FIELDS_VERSION = new Version(1, 9, 13, 871);
        private static readonly Version CSPE_SUPPORT_STAGE_A = new Version(1, 9, 14, 885);
        private static readonly Version CSPE_SUPPORT_STAGE_B = new Version(1, 9, 14, 900);
        private static readonly Version CSPE_SUPPORT_STAGE_C = new Version(2, 0, 0, 67);
        private static readonly Version ACTIVE_DIRECTORY_VERSION = new Version(2, 0, 0, 64);
        private static readonly Version HOST_CONNECTION_EVENTS_VERSION = new Version(2, 0, 0, 68);
        private static readonly Version RESERVE_HOST_VERSION = new Version(2, 0, 0, 69);
        private static readonly Version CAMERA_TESTING_VERSION = new Version(2, 0, 0, 79);
        private static readonly Version SHARED_VIEW_PROFILE_VERSION = new Version(2, 0, 1, 84);
        private static readonly Version NO_REMOTING_VERSION = new Version(2, 0, 10, 117);
        private static readonly Version DISABLE_USER_VERSION = new Version(2, 0, 4, 90);
        private static readonly Version HEATMAP_LONG_OPERATION_VERSION = new Version(2, 0, 6, 96);
        private static readonly Version MOTION_SCRIPT_PARAMS_SUPPORT_VERSION = new Version(2, 0, 9, 105);
        private static readonly Version CSPE_ZERO_CONTENT_LENGTH_VERSION = new Version(2, 0, 9, 107);
        /// <summary>
        /// Compared with &lt;= instead of &gt;=, so this is the highest version that still needs
        /// the compatible response, not the lowest version that gains a feature.
        /// </summary>
        private static readonly Version CSPE_COMPATIBLE_SERVER_INFO_RESPONSE_VERSION = new Version(1, 9, 14, 882);
        private static readonly Version COUNTER_COMMON_CONFIG_VERSION = new Version(2, 0, 11, 131);
        private static readonly Version USER_SESSION_DISCONNECT_VERSION = new Version(2, 0, 12, 140);
        private static readonly Version DOMAIN_INFO_CLIENT_SYNC_VERSION = new Version(2, 0, 14, 150);
        private static readonly Version TELEGRAM_VERSION = new Version(2, 0, 14, 149);
        private static readonly Version ACTIVE_DIRECTORY_LONG_OPERATION_VERSION = new Version(2, 1, 1, 103);
        private static readonly Version PLAY_AUDIO_FILE_ACTION_VERSION = new Version(2, 1, 3, 134);
        private static readonly Version FR_TCP_EMPTY_BODY_FIX_VERSION = new Version(2, 1, 3, 122);
        private static readonly Version USER_RIGHTS_UPDATE_VERSION = new Version(2, 1, 6, 154);
        private static readonly Version SERVER_INFO_CLIENT_SYNC_VERSION = new Version(2, 1, 7, 165);
        private static readonly Version NN_PRESENCE_ZONES_VERSION = new Version(2, 2, 4, 156);
        private static readonly Version PLUGINS_VERSION = new Version(2, 2, 4, 157);
        private static readonly Version PPE_SKELETON_RESULT_VERSION = new Version(2, 2, 6, 160);
        private static readonly Version LPR_DELETE_CARS_INSIDE_VERSION = new Version(2, 2, 6, 164);
        private static readonly Version PPE_WEAPON_ACTION_PHONE_ZONES_VERSION = new Version(2, 2, 6, 166);
        private static readonly Version PPE_CLASSIFIER_NAMINGS_VERSION = new Version(2, 2, 6, 167);
        private static readonly Version DELETE_HOST_LONG_OPERATION_VERSION = new Version(2, 3, 2, 68);
        private static readonly Version EXPORT_COUNTER_REPORT_SCRIPT_ACTION_VERSION = new Version(2, 3, 3, 72);
        private static readonly Version EXPORT_ALARM_REPORT_SCRIPT_ACTION_VERSION = new Version(2, 3, 3, 72);
        private static readonly Version PPE_SCRIPT_PARAMS_VERSION = new Version(2, 3, 3, 78);
        private static readonly Version POS_MANAGER_LONG_OPERATION_VERSION = new Version(2, 3, 4, 89);
        private static readonly Version EDIT_INTERACTIVE_MAPS_VERSION = new Version(2, 3, 7, 99);
        private static readonly Version SERVER_HEALTH_REQUESTS_VERSION = new Version(2, 3, 7, 101);
        private static readonly Version USER_TIME_RESTRICTIONS_VERSION = new Version(2, 3, 10, 114);
        private static readonly Version USER_LOG_REPORTS_VERSION = new Version(2, 3, 10, 115);
        private static readonly Version SERVER_REPORTS_VERSION = new Version(2, 3, 10, 117);
        private static readonly Version SERVER_HEALTH_VALUES_VERSION = new Version(2, 3, 10, 118);
        private static readonly Version SERVER_REBOOT_VERSION = new Version(2, 3, 10, 118);
        private static readonly Version MOUNT_DISKS_REQUEST_VERSION = new Version(2, 3, 10, 118);
        private static readonly Version LPR_TCP_GARANTEED_RESPONSE_VERSION = new Version(2, 3, 11, 122);
        private static readonly Version EXTERNAL_ANALYTICS_MODULES_VERSION = new Version(2, 4, 0, 83);
        private static readonly Version SEND_IORELAY_IMPULSE_SCRIPT_ACTION_VERSION = new Version(2, 4, 2, 89);
        private static readonly Version LIMITED_HOSTS_SYNC_VERSION = new Version(2, 4, 4, 95);
        private static readonly Version EXTERNAL_ANALYTICS_RESULT_ZONES_VERSION = new Version(2, 4, 5, 108);
        private static readonly Version QUEUE_POLYGON_ZONES_VERSION = new Version(2, 4, 8, 115);
        private static readonly Version SET_ANALYTICS_MODULE_STATE_SCRIPT_ACTION_VERSION = new Version(2, 4, 9, 117);
        private static readonly Version RELAY_DEVICES_VERSION = new Version(2, 4, 11, 128);
        private static readonly Version EXPORT_FR_ANALYTICS_REPORT_SCRIPT_ACTION_VERSION = new Version(2, 4, 13, 132);
        private static readonly Version CAMERA_OUTPUT_PORT_SCRIPT_ACTIONS_VERSION = new Version(2, 4, 13, 132);
        private static readonly Version FIRESEC_SUPPORT_VERSION = new Version(2, 5, 0, 55);
        private static readonly Version PASSWORD_POLICIES_VERSION = new Version(2, 5, 1, 60);
        private static readonly Version EXTERNAL_ANALYTICS_ZONE_COLORS_VERSION = new Version(2, 5, 7, 102);
        private static readonly Version NN_SERIALIZATION_V2_VERSION = new Version(2, 5, 9, 105);

        /// <summary>
        /// Removes from camera.Modules, in place, each module whose MinimumVersion is above
        /// clientVersion, then adjusts some of the modules that remain. Nothing happens when camera
        /// or clientVersion is null. Because the argument itself changes, a caller that needs the
        /// full camera afterwards passes a copy, as ProcessCameraOperation does.
        /// </summary>
        public static void ProcessCamera(Camera camera, Version clientVersion)
        {
            if (camera != null && clientVersion != null)
            {
                if (clientVersion < QueueCameraModule.MinimumVersion)
                    camera.Modules.Remove(QueueCameraModule.ModuleID);

                if (clientVersion < TrackCameraModule.MinimumVersion)
                    camera.Modules.Remove(TrackCameraModule.ModuleID);

                if (clientVersion < ActiveDomeCameraModule.MinimumVersion)
                    camera.Modules.Remove(ActiveDomeCameraModule.ModuleID);

                if (clientVersion < FightCameraModule.MinimumVersion)
                    camera.Modules.Remove(FightCameraModule.ModuleID);

                if (clientVersion < InactivityCameraModule.MinimumVersion)
                    camera.Modules.Remove(InactivityCameraModule.ModuleID);

                if (clientVersion < BuiltInExtAnalyticsCameraModule.MinimumVersion)
                    camera.Modules.Remove(BuiltInExtAnalyticsCameraModule.ModuleID);

                if (clientVersion < PosCameraModule.MinimumVersion)
                    camera.Modules.Remove(PosCameraModule.ModuleID);

                if (clientVersion < PPECameraModule.MinimumVersion)
                    camera.Modules.Remove(PPECameraModule.ModuleID);

                if (clientVersion < NNCameraModule.MinimumVersion)
                    camera.Modules.Remove(NNCameraModule.ModuleID);

                if (!AreNNPresenceZonesSupported(clientVersion))
                {
                    NNCameraModule nnModule = camera.Modules.Get(NNCameraModule.ModuleID) as NNCameraModule;
                    if (nnModule != null)
                        if (nnModule.Zones.Find(z => z is NNZonePresence) != null)
                            camera.Modules.Remove(NNCameraModule.ModuleID);
                }

                if (clientVersion < NNFireSmokeCameraModule.MinimumVersion)
                    camera.Modules.Remove(NNFireSmokeCameraModule.ModuleID);

                if (clientVersion < TransportCameraModule.MinimumVersion)
                    camera.Modules.Remove(TransportCameraModule.ModuleID);

                if (clientVersion < PPEDangerAreaCameraModule.MinimumVersion)
                    camera.Modules.Remove(PPEDangerAreaCameraModule.ModuleID);

                if (clientVersion < PPEStaffControlCameraModule.MinimumVersion)
                    camera.Modules.Remove(PPEStaffControlCameraModule.ModuleID);

                if (clientVersion < NNCounterCameraModule.MinimumVersion)
                    camera.Modules.Remove(NNCounterCameraModule.ModuleID);

                if (clientVersion < NNFireSmokeCameraModule.MinimumVersion)
                    camera.Modules.Remove(NNFireSmokeCameraModule.ModuleID);

                if (clientVersion < NNStaffControlCameraModule.MinimumVersion)
                    camera.Modules.Remove(NNStaffControlCameraModule.ModuleID);

                if (clientVersion < PPEWeaponCameraModule.MinimumVersion)
                    camera.Modules.Remove(PPEWeaponCameraModule.ModuleID);

                if (clientVersion < PPEFireSmokeCameraModule.MinimumVersion)
                    camera.Modules.Remove(PPEFireSmokeCameraModule.ModuleID);

                if (clientVersion < PPEPhoneCameraModule.MinimumVersion)
                    camera.Modules.Remove(PPEPhoneCameraModule.ModuleID);
                
                if (clientVersion < BarCodeCameraModule.MinimumVersion)
                    camera.Modules.Remove(BarCodeCameraModule.ModuleID);

                if (clientVersion < PPECounterCameraModule.MinimumVersion)
                    camera.Modules.Remove(PPECounterCameraModule.ModuleID);

                if (clientVersion < PPEPackageCameraModule.MinimumVersion)
                    camera.Modules.Remove(PPEPackageCameraModule.ModuleID);

                if (clientVersion < PPEPeopleActionCameraModule.MinimumVersion)
                    camera.Modules.Remove(PPEPeopleActionCameraModule.ModuleID);

                if (clientVersion < PPE_WEAPON_ACTION_PHONE_ZONES_VERSION)
                {
                    foreach (Guid moduleID in new[] { PPEWeaponCameraModule.ModuleID, PPEPeopleActionCameraModule.ModuleID, PPEPhoneCameraModule.ModuleID })
                    {
                        PPEBaseCameraModule module = camera.Modules.Get(moduleID) as PPEBaseCameraModule;

                        // Replacing entries by index keeps the number of zones and their positions
                        // as they were. Only the object in each slot changes.
                        if (module != null)
                            for (int i = 0; i < module.Zones.Count; i++)
                                module.Zones[i] = new PPEControlZone(module.Zones[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Strips from script, in place, what clientVersion cannot read. Event parameters are
        /// dropped by setting Params to null when their runtime type came after the client. Actions
        /// whose Type came after the client are removed from Actions. Nothing happens for a null
        /// script or version. Once Params is null, the later type checks on it fail, so they have
        /// nothing left to match.
        /// </summary>
        public static void ProcessScript(CameraScript script, Version clientVersion)
        {
            if (script != null && clientVersion != null)
            {
                if (clientVersion < EXTERNAL_EVENT_TYPE_VERSION && script.Params is CameraScriptExternalParams)
                    script.Params = null;

                if (clientVersion < CAMERA_INPUT_PORT_EVENT_TYPE_VERSION && script.Params is CameraScriptInputPortParams)
                    script.Params = null;

                if (clientVersion < POS_EVENT_TYPE_VERSION && script.Params is CameraScriptPosParams)
                    script.Params = null;

                if (clientVersion < USER_ACTION_EVENT_TYPE_VERSION && script.Params is CameraScriptUserActionParams)
                    script.Params = null;

                if (clientVersion < GATE_SUPPORT_VERSION && script.Params is CameraScriptGateParams)
                    script.Params = null;

                if (clientVersion < MOTION_SCRIPT_PARAMS_SUPPORT_VERSION && script.Params is CameraScriptMotionParams)
                    script.Params = null;

                if (clientVersion < CODE_SCRIPT_ACTION_VERSION)
                    script.Actions.RemoveAll(a => a.Type == CameraScriptActionType.ExecuteCode);

                if (clientVersion < EXPORT_LPR_REPORT_SCRIPT_ACTION_VERSION)
                    script.Actions.RemoveAll(a => a.Type == CameraScriptActionType.ExportLPRReport);

                // NN event parameters share their threshold with the NN camera module itself. A
                // client that loses the module in ProcessCamera therefore also loses NN script
                // parameters.
                if (clientVersion < NNCameraModule.MinimumVersion && script.Params is CameraScriptNNParams)
                    script.Params = null;

                if (clientVersion < PPE_SCRIPT_PARAMS_VERSION && script.Params is CameraScriptPPEParams)
                    script.Params = null;

                if (clientVersion < TELEGRAM_VERSION)
                    script.Actions.RemoveAll(a => a.Type == CameraScriptActionType.SendToMessenger);

                if (clientVersion < PLAY_AUDIO_FILE_ACTION_VERSION)
                    script.Actions.RemoveAll(a => a.Type == CameraScriptActionType.PlayAudioFile);

                if (clientVersion < PLUGINS_VERSION)
                    script.Actions.RemoveAll(a => a.Type == CameraScriptActionType.External);

                if (clientVersion < EXPORT_COUNTER_REPORT_SCRIPT_ACTION_VERSION)
                    script.Actions.RemoveAll(a => a.Type == CameraScriptActionType.ExportCounterReport);

                if (clientVersion < EXPORT_ALARM_REPORT_SCRIPT_ACTION_VERSION)
                    script.Actions.RemoveAll(a => a.Type == CameraScriptActionType.ExportAlarmReport);

                if (clientVersion < SEND_IORELAY_IMPULSE_SCRIPT_ACTION_VERSION)
                    script.Actions.RemoveAll(a => a.Type == CameraScriptActionType.SendIORelayImpulse);

                if (clientVersion < SET_ANALYTICS_MODULE_STATE_SCRIPT_ACTION_VERSION)
                    script.Actions.RemoveAll(a => a.Type == CameraScriptActionType.SetAnalyticsModuleState);

                if (clientVersion < RELAY_DEVICES_VERSION && script.Params is CameraScriptRelayDeviceParams)
                    script.Params = null;

                if (clientVersion < EXPORT_FR_ANALYTICS_REPORT_SCRIPT_ACTION_VERSION)
                    script.Actions.RemoveAll(a => a.Type == CameraScriptActionType.ExportFRAnalyticsReport);

                // Both camera output port action types are removed below 2.4.13.132. That is the
                // same value as the FR analytics report action threshold just above, so a client
                // below it loses all three action types together.
                if (clientVersion < CAMERA_OUTPUT_PORT_SCRIPT_ACTIONS_VERSION)
                {
                    script.Actions.RemoveAll(a => a.Type == CameraScriptActionType.SetIOCameraPort);
                    script.Actions.RemoveAll(a => a.Type == CameraScriptActionType.SendIOCameraImpulse);
                }

                if (clientVersion < FIRESEC_SUPPORT_VERSION && script.Params is CameraScriptFiresecParams)
                    script.Params = null;
            }
        }

        /// <summary>
        /// Returns false as soon as one rule matches the event type, or its level, against a
        /// threshold above clientVersion. Otherwise it returns true. A null event or a null version
        /// counts as supported, as does any type without a rule here. ProcessEvents uses this to
        /// drop events before adapting the rest.
        /// </summary>
        public static bool IsEventSupported(CameraEvent alarmEvent, Version clientVersion)
        {
            if (alarmEvent != null && clientVersion != null)
            {
                // The module event types share their threshold with the MinimumVersion of the
                // matching camera module. A client that would have the module stripped by
                // ProcessCamera therefore also stops receiving its events.
                if (alarmEvent.Type == CameraEventType.Queue && clientVersion < QueueCameraModule.MinimumVersion)
                    return false;

                if (alarmEvent.Type == CameraEventType.TrackEvent && clientVersion < TrackCameraModule.MinimumVersion)
                    return false;

                if (alarmEvent.Type == CameraEventType.Fight && clientVersion < FightCameraModule.MinimumVersion)
                    return false;

                if (alarmEvent.Type == CameraEventType.Inactivity && clientVersion < InactivityCameraModule.MinimumVersion)
                    return false;

                if (alarmEvent.Type == CameraEventType.External && clientVersion < EXTERNAL_EVENT_TYPE_VERSION)
                    return false;

                if (alarmEvent.Type == CameraEventType.CameraInputPort && clientVersion < CAMERA_INPUT_PORT_EVENT_TYPE_VERSION)
                    return false;

                if (alarmEvent.Type == CameraEventType.POS && clientVersion < POS_EVENT_TYPE_VERSION)
                    return false;

                if (alarmEvent.Type == CameraEventType.UserAction && clientVersion < USER_ACTION_EVENT_TYPE_VERSION)
                    return false;

                if (alarmEvent.Level == CameraAlarmLevel.Error && clientVersion < CAMERA_ALARM_ERROR_LEVEL_VERSION)
                    return false;

                if (alarmEvent.Type == CameraEventType.Gate && clientVersion < GATE_SUPPORT_VERSION)
                    return false;

                if (alarmEvent.Type == CameraEventType.Schedule && clientVersion < SCHEDULE_VERSION)
                    return false;

                if (alarmEvent.Type.In(CameraEventType.HostConnectionLost, CameraEventType.HostConnectionRestored) && clientVersion < HOST_CONNECTION_EVENTS_VERSION)
                    return false;

                if (alarmEvent.Type == CameraEventType.NNEvent && clientVersion < NNCameraModule.MinimumVersion)
                    return false;

                if (alarmEvent.Type == CameraEventType.NNFireSmokeEvent && clientVersion < NNFireSmokeCameraModule.MinimumVersion)
                    return false;

                if (alarmEvent.Type == CameraEventType.PPEEvent && clientVersion < PPECameraModule.MinimumVersion)
                    return false;

                if (alarmEvent.Type == CameraEventType.PPEDangerAreaEvent && clientVersion < PPEDangerAreaCameraModule.MinimumVersion)
                    return false;

                if (alarmEvent.Type == CameraEventType.PPEStaffControlEvent && clientVersion < PPEStaffControlCameraModule.MinimumVersion)
                    return false;

                if (alarmEvent.Type == CameraEventType.PPEWeaponEvent && clientVersion < PPEWeaponCameraModule.MinimumVersion)
                    return false;

                if (alarmEvent.Type == CameraEventType.PPEFireSmokeEvent && clientVersion < PPEFireSmokeCameraModule.MinimumVersion)
                    return false;

                if (alarmEvent.Type == CameraEventType.PPEPackageEvent && clientVersion < PPEPackageCameraModule.MinimumVersion)
                    return false;

                if (alarmEvent.Type == CameraEventType.PPEPhoneEvent && clientVersion < PPEPhoneCameraModule.MinimumVersion)
                    return false;

                if (alarmEvent.Type == CameraEventType.BarCodeEvent && clientVersion < BarCodeCameraModule.MinimumVersion)
                    return false;

                if (alarmEvent.Type == CameraEventType.PPEPeopleActionEvent && clientVersion < PPEPeopleActionCameraModule.MinimumVersion)
                    return false;

                if (alarmEvent.Type == CameraEventType.RelayDeviceInputPort && clientVersion < RELAY_DEVICES_VERSION)
                    return false;

                if (alarmEvent.Type == CameraEventType.Firesec && clientVersion < FIRESEC_SUPPORT_VERSION)
                    return false;

                if (alarmEvent.Type == CameraEventType.NNStaffControlEvent && clientVersion < NNStaffControlCameraModule.MinimumVersion)
                    return false;
            }

            return true;
        }

        public static CameraEvent ProcessEvent(CameraEvent cameraEvent, Version clientVersion)
        {
            if (cameraEvent != null && clientVersion != null)
            {
                if (cameraEvent.Type == CameraEventType.Device && clientVersion < MOTION_SCRIPT_PARAMS_SUPPORT_VERSION)
                {
                    cameraEvent = (CameraEvent)cameraEvent.Clone();
                    cameraEvent.Info = null;
                    return cameraEvent;
                }
            }

            return cameraEvent;
        }

        /// <summary>
        /// Builds a new list holding, in input order, each event that IsEventSupported accepts,
        /// after passing it through ProcessEvent. A null list or null version returns the input
        /// reference itself, unfiltered. Entries that needed no change are the same instances as in
        /// the input. A null entry passes both calls unchanged, so it stays in the result as null.
        /// </summary>
        public static List<CameraEvent> ProcessEvents(List<CameraEvent> cameraEvents, Version clientVersion)
        {
            if (cameraEvents == null || clientVersion == null)
                return cameraEvents;

            // Collecting into a fresh list leaves the caller's list intact. Example: three events
            // where the middle one is a Fight event and the client is below
            // FightCameraModule.MinimumVersion give a two-entry list, and the input still holds
            // three.
            List<CameraEvent> processedCameraEvents = new List<CameraEvent>();

            foreach (CameraEvent cameraEvent in cameraEvents)
            {
                if (IsEventSupported(cameraEvent, clientVersion))
                {
                    CameraEvent processedCameraEvent = ProcessEvent(cameraEvent, clientVersion);
                    processedCameraEvents.Add(processedCameraEvent);
                }
            }

            return processedCameraEvents;
        }

        /// <summary>
        /// Returns the operation itself when it is null, the version is null or its object is not a
        /// Camera. Otherwise it returns a new ObjectOperation with the same Type, holding a clone
        /// that ProcessCamera then strips, so the caller's operation and camera are left as they
        /// were. The clone is made even for a client new enough that nothing gets removed.
        /// </summary>
        public static ObjectOperation ProcessCameraOperation(ObjectOperation operation, Version clientVersion)
        {
            if (operation == null || clientVersion == null || !(operation.Object is Camera))
                return operation;

            operation = new ObjectOperation((BaseObject)operation.Object.Clone(), operation.Type);
            ProcessCamera((Camera)operation.Object, clientVersion);
            return operation;
        }

        /// <summary>
        /// Same clone-then-process pattern as ProcessCameraOperation, for CameraScript objects via
        /// ProcessScript. Any other object type passes through as the same operation.
        /// </summary>
        public static ObjectOperation ProcessScriptOperation(ObjectOperation operation, Version clientVersion)
        {
            if (operation == null || clientVersion == null || !(operation.Object is CameraScript))
                return operation;

            operation = new ObjectOperation((BaseObject)operation.Object.Clone(), operation.Type);
            ProcessScript((CameraScript)operation.Object, clientVersion);
            return operation;
        }

        /// <summary>
        /// Same clone-then-process pattern, for LPROwner objects via ProcessLPROwner.
        /// </summary>
        public static ObjectOperation ProcessLPROwnerOperation(ObjectOperation operation, Version clientVersion)
        {
            if (operation == null || clientVersion == null || !(operation.Object is LPROwner))
                return operation;

            operation = new ObjectOperation((BaseObject)operation.Object.Clone(), operation.Type);
            ProcessLPROwner((LPROwner)operation.Object, clientVersion);
            return operation;
        }

        public static void ProcessLPROwner(LPROwner owner, Version clientVersion)
        {
            if (owner != null && owner.Pass != null && clientVersion != null && clientVersion < LPR_PASSES_VERSION)
                owner.Pass = null;
        }

        /// <summary>
        /// Same clone-then-process pattern, for FRPerson objects via ProcessFRPerson.
        /// </summary>
        public static ObjectOperation ProcessFRPersonOperation(ObjectOperation operation, Version clientVersion)
        {
            if (operation == null || clientVersion == null || !(operation.Object is FRPerson))
                return operation;

            operation = new ObjectOperation((BaseObject)operation.Object.Clone(), operation.Type);
            ProcessFRPerson((FRPerson)operation.Object, clientVersion);
            return operation;
        }

        /// <summary>
        /// Empties ExtendedValues in place for clients below 1.9.13.871. The collection itself
        /// stays, only its entries go. Call it on a copy if the caller's person must keep them, as
        /// ProcessFRPersonOperation does.
        /// </summary>
        public static void ProcessFRPerson(FRPerson person, Version clientVersion)
        {
            if (person != null && clientVersion != null && clientVersion < FR_FIELDS_VERSION)
                person.ExtendedValues.Clear();
        }

        /// <summary>
        /// Empties MicStates in place when the client is below
        /// MicrophonePseudoModule.MinimumVersion, a threshold taken from that class and not from
        /// the fields above.
        /// </summary>
        public static void ProcessViewProfile(ViewProfile viewProfile, Version clientVersion)
        {
            if (viewProfile != null && clientVersion != null && clientVersion < MicrophonePseudoModule.MinimumVersion)
                viewProfile.MicStates.Clear();
        }

        /// <summary>
        /// Same clone-then-process pattern, for ViewProfile objects via ProcessViewProfile.
        /// </summary>
        public static ObjectOperation ProcessViewProfileOperation(ObjectOperation operation, Version clientVersion)
        {
            if (operation == null || clientVersion == null || !(operation.Object is ViewProfile))
                return operation;

            operation = new ObjectOperation((BaseObject)operation.Object.Clone(), operation.Type);
            ProcessViewProfile((ViewProfile)operation.Object, clientVersion);
            return operation;
        }

        public static void ProcessUser(User user, Version clientVersion)
        {
            if (user != null && user.ExternalInfo != null && clientVersion != null && clientVersion < ACTIVE_DIRECTORY_VERSION)
                user.ExternalInfo = null;

            if (user != null && clientVersion != null && clientVersion < USER_TIME_RESTRICTIONS_VERSION)
            {
                user.AccessPeriod = null;
                user.AccessTimeTable = null;
            }
        }

        /// <summary>
        /// Same clone-then-process pattern, for User objects via ProcessUser.
        /// </summary>
        public static ObjectOperation ProcessUserOperation(ObjectOperation operation, Version clientVersion)
        {
            if (operation == null || clientVersion == null || !(operation.Object is User))
                return operation;

            operation = new ObjectOperation((BaseObject)operation.Object.Clone(), operation.Type);
            ProcessUser((User)operation.Object, clientVersion);
            return operation;
        }

        public static ServerHealth ProcessServerHealth(ServerHealth serverHealth, Version version)
        {
            if (serverHealth != null && version != null && AreServerHealthRequestsSupported(version))
            {
                if (version < SERVER_HEALTH_VALUES_VERSION && serverHealth.Values.Length != 0)
                {
                    serverHealth = (ServerHealth)serverHealth.Clone();
                    serverHealth.Values = new ServerHealthValue[0];
                }

                return serverHealth;
            }

            return null;
        }

        public static DomainHealth ProcessDomainHealth(DomainHealth domainHealth, Version version)
        {
            if (domainHealth != null && version != null && AreServerHealthRequestsSupported(version))
            {
                if (version < SERVER_HEALTH_VALUES_VERSION)
                {
                    // FindIndex gives -1 when no server health has values. In that case no clone
                    // is made and the original domain health is returned unchanged.
                    if (domainHealth.ServerHealths.FindIndex(h => h.Values.Length != 0) != -1)
                    {
                        domainHealth = (DomainHealth)domainHealth.Clone();
                        domainHealth.ServerHealths.ForEach(h => { h.Values = new ServerHealthValue[0]; });
                    }
                }

                return domainHealth;
            }

            return null;
        }

        /// <summary>
        /// Fix rights by all administration, analytics and login roles for old clients
        /// </summary>
        public static void FixActualUserRights(ActualAccessRights rights, Version serverVersion)
        {
            if (rights != null && serverVersion != null && serverVersion < USER_RIGHTS_UPDATE_VERSION)
            {
                rights.SetRole(SecurityRole.AlarmJournal, true);
                rights.SetRole(SecurityRole.AlarmMonitor, true);
                rights.SetRole(SecurityRole.ArchiveSearch, true);
                rights.SetRole(SecurityRole.InteractiveMaps, true);
                rights.SetRole(SecurityRole.SynchronousArchive, true);
                rights.SetRole(SecurityRole.ScreenshotExport, true);
                rights.SetRole(SecurityRole.Counter, true);
                rights.SetRole(SecurityRole.Queue, true);
                rights.SetRole(SecurityRole.PosManager, true);
                rights.SetRole(SecurityRole.LPR, true);
                rights.SetRole(SecurityRole.FR, true);
                rights.SetRole(SecurityRole.Heatmap, true);
                rights.SetRole(SecurityRole.Dashboards, true);
            }

            // This step runs whatever the version. Whenever rights already has the Administration
            // role, the access control entry found for Guid.Empty is raised to Full permissions,
            // and it is only written when it holds something else.
            if (rights != null && rights.GetRole(SecurityRole.Administration))
            {
                AccessControlEntry rootEntry = rights.AccessControlList.Search(Guid.Empty);
                if (rootEntry.Permissions != AccessPermissions.Full)
                    rootEntry.Permissions = AccessPermissions.Full;
            }
        }

        #endregion

        #region Check client version

        /// <summary>
        /// Each client check below returns false for a null version and true from its threshold on,
        /// the threshold itself included. Maps and user actions take their thresholds from the
        /// MinimumVersion of their own classes.
        /// </summary>
        public static bool AreMapsSupported(Version clientVersion)
        {
            return clientVersion != null && clientVersion >= InteractiveMap.MinimumVersion;
        }

        public static bool AreUserActionsSupported(Version clientVersion)
        {
            return clientVersion != null && clientVersion >= UserAction.MinimumVersion;
        }

        public static bool AreSchedulesSupported(Version clientVersion)
        {
            return clientVersion != null && clientVersion >= SCHEDULE_VERSION;
        }

        public static bool AreViewProfileSetsSupported(Version clientVersion)
        {
            bool greaterDecompositionRevisionBugfix = clientVersion != null
                && clientVersion.Major == VIEW_PROFILE_EXCEPT_START_VERSION.Major
                && clientVersion.Minor == VIEW_PROFILE_EXCEPT_START_VERSION.Minor
                && clientVersion.Build == VIEW_PROFILE_EXCEPT_START_VERSION.Build
                && clientVersion.Revision >= VIEW_PROFILE_EXCEPT_START_VERSION.Revision;
            return clientVersion != null && clientVersion >= VIEW_PROFILE_SET_VERSION
                && !greaterDecompositionRevisionBugfix;
        }

        public static bool AreSharedViewProfilesSupported(Version clientVersion)
        {
            return clientVersion != null && clientVersion >= SHARED_VIEW_PROFILE_VERSION;
        }

        public static bool ArePosTerminalsSupported(Version clientOrServerVersion)
        {
            return clientOrServerVersion != null && clientOrServerVersion >= POS_TERMINALS_VERSION;
        }

        /// <summary>
        /// Relay devices start at 2.4.11.128. That is also the value ProcessScript and
        /// IsEventSupported use for relay device parameters and events.
        /// </summary>
        public static bool AreRelayDevicesSupported(Version clientOrServerVersion)
        {
            return clientOrServerVersion != null && clientOrServerVersion >= RELAY_DEVICES_VERSION;
        }

        public static bool IsFRProcessImageWithTimeSupported(Version frVersion)
        {
            return frVersion != null && frVersion >= FR_PROCESS_IMAGE_WITH_TIME_VERSION;
        }

        public static bool IsFRFindFacesWithMatcherAlgorithmSupported(Version frVersion)
        {
            return frVersion != null && frVersion >= FR_FIND_FACES_WITH_MATCHER_ALG_VERSION;
        }

        public static bool IsFRVerificationSupported(Version frVersion)
        {
            return frVersion != null && frVersion >= FR_VERIFICATION_VERSION;
        }

        public static bool IsFRVerificationByFaceSupported(Version frVersion)
        {
            return frVersion != null && frVersion >= FR_VERIFICATION_BY_FACE_VERSION;
        }

        public static bool IsFROnDemandSupported(Version frVersion)
        {
            return frVersion != null && frVersion >= FR_ON_DEMAND_VERSION;
        }

        public static bool IsFRPeopleAnalyticsSupported(Version frVersion)
        {
            return frVersion != null && frVersion >= FR_PEOPLE_ANALYTICS_VERSION;
        }
        
        public static bool IsFRMatcherCreationSupported(Version frVersion)
        {
            return frVersion != null && frVersion >= FR_MATCHER_CREATION_VERSION;
        }

        public static bool IsLPRProcessLastMotionTimeSupported(Version lprVersion)
        {
            return lprVersion != null && lprVersion >= LPR_PROCESS_LAST_MOTION_TIME_VERSION;
        }

        public static bool IsLPRAdvancedTcpModeSupported(Version lprVersion)
        {
            return lprVersion != null && lprVersion >= LPR_ADVANCED_TCP_MODE_VERSION;
        }

        public static bool IsFRAdvancedTcpModeSupported(Version frVersion)
        {
            return frVersion != null && frVersion >= FR_ADVANCED_TCP_MODE_VERSION;
        }

        public static bool IsFRFindFacesInDBSupported(Version frVersion)
        {
            return frVersion != null && frVersion >= FR_FIND_FACES_IN_DB;
        }

        public static bool AreHostsSupported(Version serverVersion)
        {
            return serverVersion != null && serverVersion >= HOSTS_VERSION;
        }

        public static bool IsEnterpriseSupported(Version serverVersion)
        {
            return serverVersion != null && serverVersion >= ENTERPRISE_VERSION;
        }

        public static bool IsHeatmapLongOperationSupported(Version serverVersion)
        {
            return serverVersion != null && serverVersion >= HEATMAP_LONG_OPERATION_VERSION;
        }

        public static bool IsActiveDirectorySearchLongOperationSupported(Version serverVersion)
        {
            return serverVersion != null && serverVersion >= ACTIVE_DIRECTORY_LONG_OPERATION_VERSION;
        }

        public static bool IsDeleteHostLongOperationSupported(Version serverVersion)
        {
            return serverVersion != null && serverVersion >= DELETE_HOST_LONG_OPERATION_VERSION;
        }

        public static bool IsPosManagerLongOperationSupported(Version serverVersion)
        {
            return serverVersion != null && serverVersion >= POS_MANAGER_LONG_OPERATION_VERSION;
        }

        public static bool IsEditInteractiveMapsSupported(Version serverVersion)
        {
            return serverVersion != null && serverVersion >= EDIT_INTERACTIVE_MAPS_VERSION;
        }

        /// <summary>
        /// From here on, the checks have no explicit null test and rely on the Version operator
        /// alone. The expression v &gt;= threshold is evaluated as threshold &lt;= v, and
        /// Version.CompareTo ranks any instance above null, so a null version gives false.
        /// </summary>
        public static bool IsProviderUpdateCameraEventSupported(Version version)
        {
            return version >= PROVIDER_UPDATE_CAMERA_EVENT_VERSION;
        }

        public static bool IsGetFRMainFaceSupported(Version version)
        {
            return version >= PROVIDER_GET_FR_MAIN_FACE_VERSION;
        }

        public static bool IsArchiveExportRoleSupported(Version version)
        {
            return version >= ARCHIVE_EXPORT_ROLE_VERSION;
        }

        public static bool IsCounterResetSupported(Version version)
        {
            return version >= COUNTER_RESET_VERSION;
        }

        public static bool IsCSPENoDelayArchiveVideoReceiverSupported(Version version)
        {
            return version >= CSPE_NO_DELAY_ARCHIVE_VIDEO_RECEIVER_VERSION;
        }

        /// <summary>
        /// The CSPE checks answer for the version of that peer with the same threshold rule.
        /// </summary>
        public static bool IsCSPEPtzControlSupported(Version version)
        {
            return version >= CSPE_PTZ_CONTROL_VERSION;
        }

        public static bool AreAdvancedEditionsSupported(Version version)
        {
            return version >= ADVANCED_EDITIONS_VERSION;
        }

        public static bool IsArchiveFinishedStateSupported(Version version)
        {
            return version >= ARCHIVE_FINISHED_STATE_VERSION;
        }

        public static bool IsInteractiveDomePauseSupported(Version version)
        {
            return version >= INTERACTIVE_DOME_PAUSE_VERSION;
        }

        public static bool IsFlowCounterTypeSupported(Version version)
        {
            return version >= FLOW_COUNTER_TYPE_VERSION;
        }

        public static bool AreLPRPassesSupported(Version version)
        {
            return version >= LPR_PASSES_VERSION;
        }

        public static bool AreFRFieldsSupported(Version version)
        {
            return version >= FR_FIELDS_VERSION;
        }

        public static bool IsCSPEStageASupported(Version version)
        {
            return version >= CSPE_SUPPORT_STAGE_A;
        }

        public static bool IsCSPEStageBSupported(Version version)
        {
            return version >= CSPE_SUPPORT_STAGE_B;
        }

        public static bool IsCSPEStageCSupported(Version version)
        {
            return version >= CSPE_SUPPORT_STAGE_C;
        }

        public static bool IsReserveHostSupported(Version version)
        {
            return version >= RESERVE_HOST_VERSION;
        }

        public static bool AreCameraTestsSupported(Version version)
        {
            return version >= CAMERA_TESTING_VERSION;
        }

        public static bool IsNoRemotingSupported(Version version)
        {
            return version >= NO_REMOTING_VERSION;
        }

        public static bool IsDisableUserSupported(Version version)
        {
            return version >= DISABLE_USER_VERSION;
        }

        public static bool IsCSPEZeroContentLengthSupported(Version version)
        {
            return version >= CSPE_ZERO_CONTENT_LENGTH_VERSION;
        }

        public static bool IsCSPECompatibleServerInfoResponseNeeded(Version version)
        {
            return version <= CSPE_COMPATIBLE_SERVER_INFO_RESPONSE_VERSION;
        }

        public static bool IsCounterCommonConfigSupported(Version version)
        {
            return version >= COUNTER_COMMON_CONFIG_VERSION;
        }

        public static bool IsUserSessionDisconnectSupported(Version version)
        {
            return version >= USER_SESSION_DISCONNECT_VERSION;
        }

        public static bool IsDomainInfoClientSyncSupported(Version version)
        {
            return version >= DOMAIN_INFO_CLIENT_SYNC_VERSION;
        }

        public static bool IsServerInfoClientSyncSupported(Version version)
		{
            return version >= SERVER_INFO_CLIENT_SYNC_VERSION;
        }

        /// <summary>
        /// ProcessCamera also uses this check to decide whether an NN module with presence zones
        /// must be removed for a client.
        /// </summary>
        public static bool AreNNPresenceZonesSupported(Version version)
        {
            return version >= NN_PRESENCE_ZONES_VERSION;
        }

        public static bool ArePluginsSupported(Version version)
        {
            return version >= PLUGINS_VERSION;
        }

        public static bool AreExternalAnalyticModulesSupported(Version version)
        {
            return version >= EXTERNAL_ANALYTICS_MODULES_VERSION;
        }

        public static bool AreExternalAnalyticsZoneColorsSupported(Version version)
        {
            return version >= EXTERNAL_ANALYTICS_ZONE_COLORS_VERSION;
        }

        public static bool IsNNSerializationV2Supported(Version version)
        {
            return version >= NN_SERIALIZATION_V2_VERSION;
        }
        
        public static bool AreExternalAnalyticResultZonesSupported(Version version)
        {
            return version >= EXTERNAL_ANALYTICS_RESULT_ZONES_VERSION;
        }

        public static bool IsPPESkeletonResultSupported(Version version)
        {
            return version >= PPE_SKELETON_RESULT_VERSION;
        }

        public static bool IsFRTcpEmptyBodyFixApplied(Version version)
        {
            return version >= FR_TCP_EMPTY_BODY_FIX_VERSION;
        }

        public static bool IsLPRDeleteCarsInsideSupported(Version version)
        {
            return version >= LPR_DELETE_CARS_INSIDE_VERSION;
        }

        public static bool ArePPEClassifierNamingsSupported(Version version)
        {
            return version >= PPE_CLASSIFIER_NAMINGS_VERSION;
        }

        /// <summary>
        /// ProcessServerHealth and ProcessDomainHealth also use this check, returning null for
        /// versions below 2.3.7.101.
        /// </summary>
        public static bool AreServerHealthRequestsSupported(Version version)
        {
            return version >= SERVER_HEALTH_REQUESTS_VERSION;
        }

        public static bool AreUserTimeRestrictionsSupported(Version version)
        {
            return version >= USER_TIME_RESTRICTIONS_VERSION;
        }

        public static bool AreUserLogReportsSupported(Version version)
        {
            return version >= USER_LOG_REPORTS_VERSION;
        }

        public static bool AreServerReportsSupported(Version version)
        {
            return version >= SERVER_REPORTS_VERSION;
        }

        public static bool IsServerRebootSupported(Version version)
        {
            return version >= SERVER_REBOOT_VERSION;
        }

        public static bool IsMountDisksRequestSupported(Version version)
        {
            return version >= MOUNT_DISKS_REQUEST_VERSION;
        }

        public static bool IsLPRTcpResponseGaranteed(Version version)
        {
            return version >= LPR_TCP_GARANTEED_RESPONSE_VERSION;
        }

        public static bool AreLimitedHostsSupported(Version version)
        {
            return version >= LIMITED_HOSTS_SYNC_VERSION;
        }

        public static bool AreQueuePolygonZonesSupported(Version version)
        {
            return version >= QUEUE_POLYGON_ZONES_VERSION;
        }

        public static bool ArePasswordPoliciesSupported(Version version)
        {
            return version >= PASSWORD_POLICIES_VERSION;
        }

        #endregion
    }
}
