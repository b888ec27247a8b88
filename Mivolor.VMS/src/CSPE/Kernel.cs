/*
 * Defines serializable request and response message classes whose fields are readonly and set once
 * in a constructor; requests derive from ServerRequest and responses from ServerResponse. Most
 * constructors reject null reference arguments with ArgumentNullException before assigning
 * anything, while value-type arguments such as Guid, bool, int, double and DateTime are stored
 * without checks. Many requests name a host by HostID, a camera by CameraID or a running operation
 * by SessionID. ServerInfoCompatibleResponse is the only type here that controls its own
 * serialization, and it writes itself out under the ServerInfoResponse type name.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS.CSPE {
	/// <summary>
	/// Carries no fields, so the request type alone is the whole message.
	/// </summary>
	[Serializable]
	public class GetUserPasswordPolicyRequest: ServerRequest {
	}
	[Serializable]
	public class ChangeUserPasswordRequest: ServerRequest {
		/// <summary>
		/// Holds the hash string exactly as given; the constructor rejects only null, so an empty
		/// string is accepted.
		/// </summary>
		public readonly string NewPasswordHash;
		/// <summary>
		/// Formatter deserialization of a [Serializable] class fills fields without running this
		/// constructor, so the null check applies only to objects built in code.
		/// </summary>
		public ChangeUserPasswordRequest(string newPasswordHash) {
			// The exception is created without a parameter name, as everywhere in this file, so
			// its message does not say which argument was null.
			if (newPasswordHash == null)
				throw new ArgumentNullException();
			NewPasswordHash = newPasswordHash;
		}
	}
	[Serializable]
	public class MountDrivesRequest: ServerRequest {
		/// <summary>
		/// Guid.Empty is not rejected; any HostID value is stored as given.
		/// </summary>
		public readonly Guid HostID;
		public MountDrivesRequest(Guid hostId) {
			HostID = hostId;
		}
	}
	[Serializable]
	public class RebootServerRequest: ServerRequest {
		/// <summary>
		/// Same host addressing as MountDrivesRequest, with no check on the Guid.
		/// </summary>
		public readonly Guid HostID;
		public RebootServerRequest(Guid hostId) {
			HostID = hostId;
		}
	}

	[Serializable]
	public class BuildCameraTestReportRequest: ServerRequest {
		public readonly Guid HostID;
		/// <summary>
		/// The parameters object is kept by reference, so later changes made through the caller's
		/// reference are visible in ReportParams.
		/// </summary>
		public readonly CameraTestReportParams ReportParams;
		public BuildCameraTestReportRequest(Guid hostId, CameraTestReportParams reportParams) {
			// Only reportParams is checked, because HostID is a value type and cannot be null.
			if (reportParams == null)
				throw new ArgumentNullException();
			HostID = hostId;
			ReportParams = reportParams;
		}
	}

	[Serializable]
	public class BuildCameraTestReportResponse: ServerResponse {
		/// <summary>
		/// readonly fixes only the list reference; anyone holding the response can still add,
		/// remove or replace elements.
		/// </summary>
		public readonly List<CameraTestReportLine> Result;
		/// <summary>
		/// The list is stored as passed, not copied, and an empty list is accepted as a valid
		/// result.
		/// </summary>
		public BuildCameraTestReportResponse(List<CameraTestReportLine> result) {
			if (result == null)
				throw new ArgumentNullException();
			Result = result;
		}
	}

	[Serializable]
	public class BuildCameraTestReportDetailsRequest: ServerRequest {
		public readonly Guid HostID;
		/// <summary>
		/// Parallels BuildCameraTestReportRequest but takes a details parameter type, and its
		/// response returns CameraTestState items rather than report lines.
		/// </summary>
		public readonly CameraTestReportDetailsParams ReportParams;
		public BuildCameraTestReportDetailsRequest(Guid hostId, CameraTestReportDetailsParams reportParams) {
			if (reportParams == null)
				throw new ArgumentNullException();
			HostID = hostId;
			ReportParams = reportParams;
		}
	}

	[Serializable]
	public class BuildCameraTestReportDetailsResponse: ServerResponse {
		public readonly List<CameraTestState> Result;
		/// <summary>
		/// A null list is refused, but an empty one passes through unchanged.
		/// </summary>
		public BuildCameraTestReportDetailsResponse(List<CameraTestState> result) {
			if (result == null)
				throw new ArgumentNullException();
			Result = result;
		}
	}
	[Serializable]
	public class SaveCameraTestConfigRequest: ServerRequest {
		public readonly Guid HostID;
		public readonly CameraTestConfig Config;
		/// <summary>
		/// The config is required; HostID is assigned only after the null check has passed.
		/// </summary>
		public SaveCameraTestConfigRequest(Guid hostId, CameraTestConfig config) {
			if (config == null)
				throw new ArgumentNullException();
			HostID = hostId;
			Config = config;
		}
	}
	[Serializable]
	public class GetCameraTestConfigRequest: ServerRequest {
		public readonly Guid HostID;
		/// <summary>
		/// Takes only the host, because the config comes back in GetCameraTestConfigResponse.
		/// </summary>
		public GetCameraTestConfigRequest(Guid hostId) {
			HostID = hostId;
		}
	}
	[Serializable]
	public class GetCameraTestConfigResponse: ServerResponse {
		public readonly CameraTestConfig Result;
		/// <summary>
		/// A null config is refused here, so a response built in code always carries a Result,
		/// unlike GetFRMainFaceResponse, which allows null.
		/// </summary>
		public GetCameraTestConfigResponse(CameraTestConfig result) {
			if (result == null)
				throw new ArgumentNullException();
			Result = result;
		}
	}
	[Serializable]
	public class ClientSyncStreamResponse : ServerResponse {
		public readonly ServerConfiguration Configuration;
		public readonly Guid SessionID;
		/// <summary>
		/// The configuration is null-checked and SessionID is not, because a Guid is a value type,
		/// so Guid.Empty is stored like any other id.
		/// </summary>
		public ClientSyncStreamResponse(ServerConfiguration configuraton, Guid sessionId) {
			if (configuraton == null)
				throw new ArgumentNullException();
			Configuration = configuraton;
			SessionID = sessionId;
		}
	}

	[Serializable]
	public class GetCameraTotalStateInfoRequest: ServerRequest {
		public readonly Guid HostID;
		public GetCameraTotalStateInfoRequest(Guid hostId) {
			HostID = hostId;
		}
	}

	[Serializable]
	public class GetDomainHealthRequest: ServerRequest {
		/// <summary>
		/// This explicit parameterless constructor does what the default one would; the request
		/// holds no host id, unlike GetServerHealthRequest.
		/// </summary>
		public GetDomainHealthRequest() {
		}
	}

	[Serializable]
	public class GetServerHealthRequest: ServerRequest {
		public readonly Guid HostID;
		/// <summary>
		/// Names one host; GetDomainHealthRequest carries no host field.
		/// </summary>
		public GetServerHealthRequest(Guid hostId) {
			HostID = hostId;
		}
	}

	[Serializable]
	public class GetCameraTotalStateInfoResponse: ServerResponse {
		public readonly CameraTotalStateInfo Result;
		/// <summary>
		/// Requires a non-null state info object; its contents are not inspected.
		/// </summary>
		public GetCameraTotalStateInfoResponse(CameraTotalStateInfo result) {
			if (result == null)
				throw new ArgumentNullException();
			Result = result;
		}
	}

	[Serializable]
	public class LifeViewSessionStatesRequest: ServerRequest {
		public readonly List<LifeViewSessionState> States;
		/// <summary>
		/// The list may be empty, and its elements are neither checked for null nor copied.
		/// </summary>
		public LifeViewSessionStatesRequest(List<LifeViewSessionState> states) {
			if (states == null)
				throw new ArgumentNullException();
			States = states;
		}
	}

	[Serializable]
	public class DisconnectUserSessionsRequest: ServerRequest {
		public readonly List<Guid> SessionIDs;
		/// <summary>
		/// Duplicate or empty Guids in the list are stored unchanged; only the list reference
		/// itself is checked.
		/// </summary>
		public DisconnectUserSessionsRequest(List<Guid> sessionIds) {
			if (sessionIds == null)
				throw new ArgumentNullException();
			SessionIDs = sessionIds;
		}
	}


	[Serializable]
	public class SaveCounterCommonConfigRequest: ServerRequest {
		public readonly Guid HostID;
		public readonly CounterCommonConfig Config;
		/// <summary>
		/// The parameter is called settings but is stored in the Config field.
		/// </summary>
		public SaveCounterCommonConfigRequest(Guid hostId, CounterCommonConfig settings) {
			if (settings == null)
				throw new ArgumentNullException();
			HostID = hostId;
			Config = settings;
		}
	}

	[Serializable]
	public class GetCounterCommonConfigRequest: ServerRequest {
		public readonly Guid HostID;
		/// <summary>
		/// Takes only the host; the config comes back in GetCounterCommonConfigResponse.
		/// </summary>
		public GetCounterCommonConfigRequest(Guid hostId) {
			HostID = hostId;
		}
	}

	[Serializable]
	public class GetCounterCommonConfigResponse: ServerResponse {
		public readonly CounterCommonConfig Result;
		public GetCounterCommonConfigResponse(CounterCommonConfig result) {
			if (result == null)
				throw new ArgumentNullException();
			Result = result;
		}
	}

	[Serializable]
	public class DeleteLPRInsideInfoRequest: ServerRequest {
		public readonly string Plate;
		/// <summary>
		/// Only null is rejected, so an empty or whitespace plate string is stored as is.
		/// </summary>
		public DeleteLPRInsideInfoRequest(string plate) {
			if (plate == null)
				throw new ArgumentNullException();
			Plate = plate;
		}
	}

	/// <summary>
	/// Implements ISerializable, so serialization goes through GetObjectData and the private
	/// constructor below rather than the default field-by-field copy.
	/// </summary>
	[Serializable]
	public class ServerInfoCompatibleResponse : ServerResponse, System.Runtime.Serialization.ISerializable{
		public readonly ServerInfo Info;
		public ServerInfoCompatibleResponse(ServerInfo info){
			if (info == null)
				throw new ArgumentNullException();
			Info = info;
		}

		/// <summary>
		/// The same SerializationFormatter permission demand is placed on both serialization entry
		/// points.
		/// </summary>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		private ServerInfoCompatibleResponse(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context){
			if (info == null)
				throw new ArgumentNullException();
			// Enumerating the entries rather than calling GetValue means a missing name raises no
			// exception: Info takes the value of any entry named "Info" or "_info" under the In
			// check, stays at its default null if neither exists, and if both exist the one
			// enumerated last wins.
			foreach (var i in info) {
				if (i.Name.In("Info", "_info"))
					Info = (ServerInfo)i.Value;
			}
		}

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context){
			if (info == null)
				throw new ArgumentNullException();
			// Writes the value under "_info", one of the two names the deserialization constructor
			// accepts.
			info.AddValue("_info", Info);
			// Replacing FullTypeName makes the stream record the type as ServerInfoResponse, so a
			// reader rebuilds a ServerInfoResponse from the "_info" entry rather than an instance
			// of this class; the recorded assembly name is left unchanged.
			info.FullTypeName = typeof(ServerInfoResponse).FullName;
		}
	}

	[Serializable]
	public class LongOperationResponse : ServerResponse {
		public readonly Guid SessionID;
		/// <summary>
		/// Only a session id is returned; other messages in this file, such as StopOperationRequest
		/// and ReadNextLogMessagesRequest, also take a SessionID Guid.
		/// </summary>
		public LongOperationResponse(Guid sessionId) {
			SessionID = sessionId;
		}
	}

	[Serializable]
	public class GetServerReportsConfigRequest: ServerRequest {
		public readonly Guid HostID;
		/// <summary>
		/// Takes only the host; the config comes back in GetServerReportsConfigResponse.
		/// </summary>
		public GetServerReportsConfigRequest(Guid hostId) {
			HostID = hostId;
		}
	}
	[Serializable]
	public class GetServerReportsConfigResponse: ServerResponse {
		public readonly ServerReportsConfig Result;
		public GetServerReportsConfigResponse(ServerReportsConfig result) {
			Kernel.ThrowIfNull(result);
			Result = result;
		}
	}
	[Serializable]
	public class SaveServerReportsConfigRequest: ServerRequest {
		public readonly Guid HostID;
		public readonly ServerReportsConfig Config;
		/// <summary>
		/// The config is required and stored by reference together with the host id.
		/// </summary>
		public SaveServerReportsConfigRequest(Guid hostId, ServerReportsConfig config) {
			if (config == null)
				throw new ArgumentNullException();
			HostID = hostId;
			Config = config;
		}
	}

	[Serializable]
	public class BuildServerHealthReportRequest: ServerRequest {
		public readonly Guid HostID;
		public readonly ServerHealthReportParams ReportParams;
		public BuildServerHealthReportRequest(Guid hostId, ServerHealthReportParams reportParams) {
			Kernel.ThrowIfNull(reportParams);
			HostID = hostId;
			ReportParams = reportParams;
		}
	}

	[Serializable]
	public class BuildServerHealthReportResponse: ServerResponse {
		/// <summary>
		/// As with the other result lists, readonly does not stop changes to the list's contents.
		/// </summary>
		public readonly List<ServerHealth> Result;
		public BuildServerHealthReportResponse(List<ServerHealth> result) {
			Kernel.ThrowIfNull(result);
			Result = result;
		}
	}

	[Serializable]
	public class BuildUserLogReportRequest: ServerRequest {
		public readonly Guid HostID;
		public readonly UserLogReportParams ReportParams;
		public BuildUserLogReportRequest(Guid hostId, UserLogReportParams reportParams) {
			Kernel.ThrowIfNull(reportParams);
			HostID = hostId;
			ReportParams = reportParams;
		}
	}

	[Serializable]
	public class BuildUserLogReportResponse: ServerResponse {
		/// <summary>
		/// Holds the list reference passed in, with no copy.
		/// </summary>
		public readonly List<UserLogMessage> Result;
		public BuildUserLogReportResponse(List<UserLogMessage> result) {
			Kernel.ThrowIfNull(result);
			Result = result;
		}
	}

	[Serializable]
	public class ResetFRAnalyticsStateRequest: ServerRequest {
		public readonly Guid CameraID;
		/// <summary>
		/// Addresses a camera by CameraID rather than a host by HostID.
		/// </summary>
		public ResetFRAnalyticsStateRequest(Guid cameraId) {
			CameraID = cameraId;
		}
	}

	[Serializable]
	public class ResetLifeViewAnalyticsRequest : ServerRequest {
		public readonly Guid SessionID;
		/// <summary>
		/// Keyed by a session id, not by a camera or host.
		/// </summary>
		public ResetLifeViewAnalyticsRequest(Guid sessionId) {
			SessionID = sessionId;
		}
	}

	[Serializable]
	public class CameraDetectorRequest : ServerRequest {
		public readonly CameraScanParams ScanParams;
		/// <summary>
		/// Scan parameters are required; CameraDetectorResponse returns only a SessionID.
		/// </summary>
		public CameraDetectorRequest(CameraScanParams scanParams) {
			if (scanParams == null)
				throw new ArgumentNullException();
			ScanParams = scanParams;
		}
	}

	[Serializable]
	public class CameraDetectorResponse : ServerResponse {
		public readonly Guid SessionID;
		/// <summary>
		/// Only the session id is returned, with no scan results in this message.
		/// </summary>
		public CameraDetectorResponse(Guid sessionId) {
			SessionID = sessionId;
		}
	}

	[Serializable]
	public class UpdateLifeViewStateRequest : ServerRequest {
		public readonly Guid SessionID;
		public readonly bool BaseSource;
		/// <summary>
		/// Both values are stored as given; the bool is not interpreted here.
		/// </summary>
		public UpdateLifeViewStateRequest(Guid sessionId, bool baseSource) {
			SessionID = sessionId;
			BaseSource = baseSource;
		}
	}

	[Serializable]
	public class AddCameraEventRequest : ServerRequest {
		public readonly CameraEvent Event;
		/// <summary>
		/// The parameter is named cameraEvent because event is a C# keyword.
		/// </summary>
		public AddCameraEventRequest(CameraEvent cameraEvent) {
			if (cameraEvent == null)
				throw new ArgumentNullException();
			Event = cameraEvent;
		}
	}

	[Serializable]
	public class UpdateCameraEventRequest : ServerRequest {
		public readonly Guid HostID;
		public readonly Guid EventID;
		/// <summary>
		/// The same HostID, EventID and EventTime triple appears in SearchCameraEventRequest and
		/// DeleteCameraEventRequest.
		/// </summary>
		public readonly DateTime EventTime;
		public readonly CameraEventInfo Info;
		/// <summary>
		/// No argument is checked, so Info may be null, unlike the event required by
		/// AddCameraEventRequest.
		/// </summary>
		public UpdateCameraEventRequest(Guid hostId, Guid eventId, DateTime eventTime, CameraEventInfo info) {
			HostID = hostId;
			EventID = eventId;
			EventTime = eventTime;
			Info = info;
		}
	}

	[Serializable]
	public class SearchCameraEventResponse : ServerResponse {
		/// <summary>
		/// No null check is made, so receivers must test ResultNullable before use.
		/// </summary>
		public readonly CameraEvent ResultNullable;
		public SearchCameraEventResponse(CameraEvent resultNullable) {
			ResultNullable = resultNullable;
		}
	}

	[Serializable]
	public class SearchCameraEventRequest : ServerRequest {
		public readonly Guid HostID;
		public readonly Guid EventID;
		public readonly DateTime EventTime;
		/// <summary>
		/// Three value-type arguments are stored with no checks, so default values such as
		/// Guid.Empty and DateTime.MinValue pass through.
		/// </summary>
		public SearchCameraEventRequest(Guid hostId, Guid eventId, DateTime eventTime) {
			HostID = hostId;
			EventID = eventId;
			EventTime = eventTime;
		}
	}

	[Serializable]
	public class DeleteCameraEventRequest : ServerRequest {
		public readonly Guid HostID;
		public readonly Guid EventID;
		public readonly DateTime EventTime;
		/// <summary>
		/// Same unchecked triple as SearchCameraEventRequest.
		/// </summary>
		public DeleteCameraEventRequest(Guid hostId, Guid eventId, DateTime eventTime) {
			HostID = hostId;
			EventID = eventId;
			EventTime = eventTime;
		}
	}

	[Serializable]
	public class FindFRPersonsInDBResponse: ServerResponse {
		public readonly List<FRFoundPerson> Result;
		/// <summary>
		/// An empty result list is accepted; only a null reference is refused.
		/// </summary>
		public FindFRPersonsInDBResponse(List<FRFoundPerson> result) {
			if (result == null)
				throw new ArgumentNullException();
			Result = result;
		}
	}

	[Serializable]
	public class FindFRPersonsInDBRequest: ServerRequest {
		/// <summary>
		/// The array reference is kept, not copied, and readonly does not stop its bytes from being
		/// changed; an empty array passes the null check.
		/// </summary>
		public readonly byte[] FaceDescriptor;
		/// <summary>
		/// No range check is applied, so any int, including zero or a negative value, is stored.
		/// </summary>
		public readonly int FaceMatchPrecision;
		public FindFRPersonsInDBRequest(byte[] faceDescriptor, int faceMatchPrecision) {
			if (faceDescriptor == null)
				throw new ArgumentNullException();
			FaceDescriptor = faceDescriptor;
			FaceMatchPrecision = faceMatchPrecision;
		}
	}

	[Serializable]
	public class GetFREntrancesResponse: ServerResponse {
		public readonly List<FREntrance> Result;
		public GetFREntrancesResponse(List<FREntrance> result) {
			if (result == null)
				throw new ArgumentNullException();
			Result = result;
		}
	}

	[Serializable]
	public class GetFREntrancesRequest: ServerRequest {
		public readonly FREntraceSearchParams SearchParams;
		/// <summary>
		/// Search parameters are required and kept by reference.
		/// </summary>
		public GetFREntrancesRequest(FREntraceSearchParams searchParams) {
			if (searchParams == null)
				throw new ArgumentNullException();
			SearchParams = searchParams;
		}
	}


	[Serializable]
	public class FindFRFacesResponse: ServerResponse {
		public readonly List<FRFoundFace> Result;
		/// <summary>
		/// Requires a list, which may be empty.
		/// </summary>
		public FindFRFacesResponse(List<FRFoundFace> result) {
			if (result == null)
				throw new ArgumentNullException();
			Result = result;
		}
	}

	[Serializable]
	public class FindFRFacesRequest: ServerRequest {
		public readonly byte[] ImageBytes;
		/// <summary>
		/// Only null is rejected; the bytes are not inspected or copied.
		/// </summary>
		public FindFRFacesRequest(byte[] imageBytes) {
			if (imageBytes == null)
				throw new ArgumentNullException();
			ImageBytes = imageBytes;
		}
	}

	[Serializable]
	public class SaveFRFacesRequest: ServerRequest {
		public readonly Guid PersonID;
		public readonly List<FRFace> Faces;
		public readonly List<FRFaceDescriptor> Descriptors;
		/// <summary>
		/// Both lists must be non-null, but their lengths are not compared, so Faces and
		/// Descriptors can differ in count.
		/// </summary>
		public SaveFRFacesRequest(Guid personId, List<FRFace> faces, List<FRFaceDescriptor> descriptors) {
			if (faces == null || descriptors == null)
				throw new ArgumentNullException();
			PersonID = personId;
			Faces = faces;
			Descriptors = descriptors;
		}
	}

	[Serializable]
	public class GetFRMainFaceResponse: ServerResponse {
		public readonly FRFace Result;
		/// <summary>
		/// Result may be null here because the constructor has no check.
		/// </summary>
		public GetFRMainFaceResponse(FRFace result) {
			Result = result;
		}
	}

	[Serializable]
	public class GetFRMainFaceRequest: ServerRequest {
		public readonly Guid PersonID;
		/// <summary>
		/// Takes only the person id; the face comes back in GetFRMainFaceResponse.
		/// </summary>
		public GetFRMainFaceRequest(Guid personId) {
			PersonID = personId;
		}
	}

	[Serializable]
	public class GetFRFacesRequest: ServerRequest {
		public readonly Guid PersonID;
		public GetFRFacesRequest(Guid personId) {
			PersonID = personId;
		}
	}

	[Serializable]
	public class GetFRFacesResponse: ServerResponse {
		public readonly List<FRFace> Faces;
		public readonly List<FRFaceDescriptor> Descriptors;
		/// <summary>
		/// Same rule as SaveFRFacesRequest: both lists are required, their counts are not compared,
		/// and neither is copied.
		/// </summary>
		public GetFRFacesResponse(List<FRFace> faces, List<FRFaceDescriptor> descriptors) {
			if (faces == null || descriptors == null)
				throw new ArgumentNullException();
			Faces = faces;
			Descriptors = descriptors;
		}
	}

	[Serializable]
	public class GetLPRInsideInfosResponse: ServerResponse {
		public readonly List<LPRInsideInfo> Result;
		/// <summary>
		/// An empty list is a valid result.
		/// </summary>
		public GetLPRInsideInfosResponse(List<LPRInsideInfo> result) {
			if (result == null)
				throw new ArgumentNullException();
			Result = result;
		}
	}

	[Serializable]
	public class GetLPRInsideInfosRequest: ServerRequest {
	}

	[Serializable]
	public class SetActiveDomeAutomaticRequest : ServerRequest {
		public readonly Guid CameraID;
		public readonly bool Value;
		/// <summary>
		/// Both values are stored unchecked.
		/// </summary>
		public SetActiveDomeAutomaticRequest(Guid cameraId, bool value) {
			CameraID = cameraId;
			Value = value;
		}
	}

	[Serializable]
	public class PauseActiveDomeRequest : ServerRequest {
		public readonly Guid CameraID;
		/// <summary>
		/// Carries only the camera id.
		/// </summary>
		public PauseActiveDomeRequest(Guid cameraId) {
			CameraID = cameraId;
		}
	}

	[Serializable]
	public class ResetActiveDomePauseRequest : ServerRequest {
		public readonly Guid CameraID;
		/// <summary>
		/// Carries only the camera id.
		/// </summary>
		public ResetActiveDomePauseRequest(Guid cameraId) {
			CameraID = cameraId;
		}
	}

	[Serializable]
	public class GetActiveDomeAutomaticRequest : ServerRequest {
		public readonly Guid CameraID;
		/// <summary>
		/// Carries only the camera id; the reply type is not fixed by this class.
		/// </summary>
		public GetActiveDomeAutomaticRequest(Guid cameraId) {
			CameraID = cameraId;
		}
	}

	[Serializable]
	public class GetRemoteHostInfoResponse: ServerResponse {
		public readonly ServerInfo Result;
		public GetRemoteHostInfoResponse(ServerInfo result) {
			// The server info is required for the response to be built.
			if (result == null)
				throw new ArgumentNullException();
			Result = result;
		}
	}

	[Serializable]
	public class GetRemoteHostInfoRequest: ServerRequest {
		public readonly string HostAddress;
		/// <summary>
		/// HostPort is not range-checked, so negative values or values above 65535 are stored as
		/// given.
		/// </summary>
		public readonly int HostPort;
		public readonly NamePasswordHashPair AuthPair;
		/// <summary>
		/// The address string and the credential pair are both required; an empty address still
		/// passes.
		/// </summary>
		public GetRemoteHostInfoRequest(string hostAddress, int hostPort, NamePasswordHashPair authPair) {
			if (hostAddress == null || authPair == null)
				throw new ArgumentNullException();
			HostAddress = hostAddress;
			HostPort = hostPort;
			AuthPair = authPair;
		}
	}

	[Serializable]
	public class ResetCounterStateRequest : ServerRequest {
		public readonly Guid CameraID;
		/// <summary>
		/// Carries only the camera id.
		/// </summary>
		public ResetCounterStateRequest(Guid cameraId) {
			CameraID = cameraId;
		}
	}

	[Serializable]
	public class ExecuteUserActionRequest: ServerRequest {
		public readonly UserAction Action;
		/// <summary>
		/// The action is required and kept by reference.
		/// </summary>
		public ExecuteUserActionRequest(UserAction action) {
			if (action == null)
				throw new ArgumentNullException();
			Action = action;
		}
	}

	[Serializable]
	public class EnumerateDirectShowDevicesResponse: ServerResponse {
		public readonly List<DirectShowDeviceInfo> VideoDevices;
		public readonly List<DirectShowDeviceInfo> AudioDevices;
		/// <summary>
		/// Both lists are required, either may be empty, and both are kept by reference.
		/// </summary>
		public EnumerateDirectShowDevicesResponse(List<DirectShowDeviceInfo> videoDevices, List<DirectShowDeviceInfo> audioDevices) {
			if (videoDevices == null || audioDevices == null)
				throw new ArgumentNullException();
			VideoDevices = videoDevices;
			AudioDevices = audioDevices;
		}
	}

	[Serializable]
	public class EnumerateDirectShowDevicesRequest: ServerRequest {
		public readonly Guid HostID;
		/// <summary>
		/// Carries only the host id.
		/// </summary>
		public EnumerateDirectShowDevicesRequest(Guid hostId) {
			HostID = hostId;
		}
	}

	[Serializable]
	public class ExecuteScriptActionRequest: ServerRequest {
		public readonly Guid HostID;
		public readonly CameraScriptAction Action;
		public ExecuteScriptActionRequest(Guid hostId, CameraScriptAction action) {
			// The action is required and stored together with the host id.
			if (action == null)
				throw new ArgumentNullException();
			HostID = hostId;
			Action = action;
		}
	}

	[Serializable]
	public class GetComPortsRequest: ServerRequest {
		public readonly Guid HostID;
		/// <summary>
		/// Carries only the host id; the port names come back in GetComPortsResponse.
		/// </summary>
		public GetComPortsRequest(Guid hostId) {
			HostID = hostId;
		}
	}

	[Serializable]
	public class GetComPortsResponse: ServerResponse {
		/// <summary>
		/// readonly protects only the array reference, so elements can still be overwritten.
		/// </summary>
		public readonly string[] Result;
		public GetComPortsResponse(string[] result) {
			if (result == null)
				throw new ArgumentNullException();
			Result = result;
		}
	}

	[Serializable]
	public class ActiveDirectorySearchRequest: ServerRequest {
		public readonly ActiveDirectorySearchParams SearchParams;
		/// <summary>
		/// Search parameters are required.
		/// </summary>
		public ActiveDirectorySearchRequest(ActiveDirectorySearchParams searchParams) {
			if (searchParams == null)
				throw new ArgumentNullException();
			SearchParams = searchParams;
		}
	}

	[Serializable]
	public class PingCameraRequest: ServerRequest {
		public readonly Guid HostID;
		public readonly string IPAddress;
		public PingCameraRequest(Guid hostId, string ipAddress) {
			// Only null is rejected; the address text is not parsed or validated here.
			if (ipAddress == null)
				throw new ArgumentNullException();
			HostID = hostId;
			IPAddress = ipAddress;
		}
	}

	[Serializable]
	public class ActiveDirectorySearchResponse: ServerResponse {
		public readonly List<ActiveDirectoryObjectInfo> Result;
		/// <summary>
		/// An empty list is accepted as a valid result.
		/// </summary>
		public ActiveDirectorySearchResponse(List<ActiveDirectoryObjectInfo> result) {
			if (result == null)
				throw new ArgumentNullException();
			Result = result;
		}
	}

	[Serializable]
	public class PingCameraResponse: ServerResponse {
		public readonly PingResult Result;
		/// <summary>
		/// No null check is made on the result.
		/// </summary>
		public PingCameraResponse(PingResult result) {
			Result = result;
		}
	}

	[Serializable]
	public class ArchiveEventSearchRequest: ServerRequest {
		public readonly CameraEventSearchParams SearchParams;
		/// <summary>
		/// Search parameters are required and kept by reference.
		/// </summary>
		public ArchiveEventSearchRequest(CameraEventSearchParams searchParams) {
			if (searchParams == null)
				throw new ArgumentNullException();
			SearchParams = searchParams;
		}
	}



	[Serializable]
	public class ArchiveObjectSearchRequest: ServerRequest {
		public readonly ObjectSearchParams SearchParams;
		/// <summary>
		/// Search parameters are required and kept by reference.
		/// </summary>
		public ArchiveObjectSearchRequest(ObjectSearchParams searchParams) {
			if (searchParams == null)
				throw new ArgumentNullException();
			SearchParams = searchParams;
		}
	}



	[Serializable]
	public class ReadNextLogMessagesRequest: ServerRequest {
		public readonly Guid SessionID;
		/// <summary>
		/// Carries only the session id.
		/// </summary>
		public ReadNextLogMessagesRequest(Guid sessionId) {
			SessionID = sessionId;
		}
	}

	[Serializable]
	public class InitLogReaderRequest: ServerRequest {
		public readonly Guid HostID;
		public readonly LogMessageFilter Filter;
		/// <summary>
		/// The filter is required; HostID is unchecked.
		/// </summary>
		public InitLogReaderRequest(Guid hostId, LogMessageFilter filter) {
			if (filter== null)
				throw new ArgumentNullException();
			HostID = hostId;
			Filter = filter;
		}
	}

	[Serializable]
	public class GetServerStatusRequest: ServerRequest {
		public readonly Guid HostID;
		/// <summary>
		/// Carries only the host id, as do the status requests that follow.
		/// </summary>
		public GetServerStatusRequest(Guid hostId) {
			HostID = hostId;
		}
	}

	[Serializable]
	public class GetLoggedUsersRequest: ServerRequest {
		public readonly Guid HostID;
		public GetLoggedUsersRequest(Guid hostId) {
			HostID = hostId;
		}
	}

	[Serializable]
	public class GetDiskStatusesRequest: ServerRequest {
		public readonly Guid HostID;
		public GetDiskStatusesRequest(Guid hostId) {
			HostID = hostId;
		}
	}

	[Serializable]
	public class GetCameraStatusesRequest: ServerRequest {
		public readonly Guid HostID;
		public GetCameraStatusesRequest(Guid hostId) {
			HostID = hostId;
		}
	}

	[Serializable]
	public class GetDrivesRequest: ServerRequest {
		public readonly Guid HostID;
		public GetDrivesRequest(Guid hostId) {
			HostID = hostId;
		}
	}

	[Serializable]
	public class SaveUserViewProfilesRequest: ServerRequest {
		public readonly List<ObjectOperation> Operations;
		/// <summary>
		/// The operation list must be non-null but may be empty, and its elements are not checked.
		/// </summary>
		public SaveUserViewProfilesRequest(List<ObjectOperation> operations) {
			if (operations == null)
				throw new ArgumentNullException();
			Operations = operations;
		}
	
	}

	[Serializable]
	public class HeatmapReportRequest: ServerRequest {
		public readonly HeatmapReportParams ReportParams;
		/// <summary>
		/// The parameters are required; this request carries no HostID.
		/// </summary>
		public HeatmapReportRequest(HeatmapReportParams reportParams) {
			if (reportParams == null)
				throw new ArgumentNullException();
			ReportParams = reportParams;
		}
	}

	[Serializable]
	public class StopOperationRequest : ServerRequest {
		public readonly Guid SessionID;
		/// <summary>
		/// Carries only the session id.
		/// </summary>
		public StopOperationRequest(Guid sessionId) {
			SessionID = sessionId;
		}
	}

	[Serializable]
	public class UpdateArchiveReadStateRequest: ServerRequest {
		public readonly Guid SessionID;
		public readonly ArchiveReadState State;
		public readonly double Speed;
		/// <summary>
		/// Speed is stored as given with no check, so zero, negative values or NaN pass through.
		/// </summary>
		public UpdateArchiveReadStateRequest(Guid sessionId, ArchiveReadState state, double speed) {
			SessionID = sessionId;
			State = state;
			Speed = speed;
		}
	}

	[Serializable]
	public class GetCameraPeriodsRequest: ServerRequest {
	}

	[Serializable]
	public class GetCameraSequencesRequest: ServerRequest {
		public readonly Guid CameraID;
		public readonly DateTime TimeFrom;
		public readonly DateTime TimeTo;
		/// <summary>
		/// The order of TimeFrom and TimeTo is not checked, so an inverted range is stored
		/// unchanged.
		/// </summary>
		public GetCameraSequencesRequest(Guid cameraId, DateTime timeFrom, DateTime timeTo) {
			CameraID = cameraId;
			TimeFrom = timeFrom;
			TimeTo = timeTo;
		}
	}

	[Serializable]
	public class SwitchToBaseStreamRequest: ServerRequest {
		public readonly Guid CameraID;
		public readonly int LengthInSec;
		/// <summary>
		/// LengthInSec is not validated, so zero or negative durations are stored as given; the
		/// same holds for the other LengthInSec constructors below.
		/// </summary>
		public SwitchToBaseStreamRequest(Guid cameraId, int lengthInSec) {
			CameraID = cameraId;
			LengthInSec = lengthInSec;
		}
	}


	[Serializable]
	public class DisableFrameSkippingRequest: ServerRequest {
		public readonly Guid CameraID;
		public readonly int LengthInSec;
		public DisableFrameSkippingRequest(Guid cameraId, int lengthInSec) {
			CameraID = cameraId;
			LengthInSec = lengthInSec;
		}
	}

	[Serializable]
	public class StopForcedRecordRequest: ServerRequest {
		public readonly Guid CameraID;
		/// <summary>
		/// Carries only the camera id, with no duration, unlike StartForcedRecordRequest.
		/// </summary>
		public StopForcedRecordRequest(Guid cameraId) {
			CameraID = cameraId;
		}
	}

	[Serializable]
	public class StartForcedRecordRequest: ServerRequest {
		public readonly Guid CameraID;
		public readonly int LengthInSec;
		/// <summary>
		/// Duration and camera id are stored without checks.
		/// </summary>
		public StartForcedRecordRequest(Guid cameraId, int lengthInSec) {
			CameraID = cameraId;
			LengthInSec = lengthInSec;
		}
	}

	[Serializable]
	public class SaveInteractiveMapImageRequest: ServerRequest {
		public readonly InteractiveMapImage MapImage;
		/// <summary>
		/// The map image is required and kept by reference.
		/// </summary>
		public SaveInteractiveMapImageRequest(InteractiveMapImage mapImage) {
			if (mapImage == null)
				throw new ArgumentNullException();
			MapImage = mapImage;
		}
	}

	[Serializable]
	public class EditObjectRequest: ServerRequest {
		public readonly BaseObject Object;
		public readonly object AdditionalInfo;
		public readonly ObjectOperationType OperationType;
		/// <summary>
		/// Only obj is required; additionalInfo may be null or of any type, and once this class is
		/// serialized that object must itself be serializable.
		/// </summary>
		public EditObjectRequest(BaseObject obj, object additionalInfo, ObjectOperationType operationType) {
			if (obj == null)
				throw new ArgumentNullException();
			Object = obj;
			AdditionalInfo = additionalInfo;
			OperationType = operationType;
		}
	}
}
