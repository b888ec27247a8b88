/*
 * Declares the synchronize request and response, which carry health, camera periods, statuses,
 * events and configuration state. Alongside them are response types for search sessions, log
 * reading, health queries and a generic single-value reply. Setters on the synchronize types
 * replace null with an empty instance. The named responses whose constructors take a reference
 * reject null, while ServerResponse<T> accepts any value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Mivolor.VMS.CSPE
{
	/// <summary>
	/// ServerHealth and ConfigurationVersion are plain public fields and are not normalized; the
	/// other members go through setters that replace null.
	/// </summary>
	[Serializable]
	public class SynchronizeServerRequest : ServerRequest
	{
		public ServerHealth ServerHealth;
		public Guid ConfigurationVersion;

		public ServerInfo ServerInfo
		{
			get { return _serverInfo; }
			// A null assignment becomes a new empty ServerInfo, so values set through the property
			// are never null.
			set { _serverInfo = value ?? new ServerInfo(); }
		}

		public List<CameraPeriod> CameraPeriods
		{
			get { return _cameraPeriods; }
			set { _cameraPeriods = value ?? new List<CameraPeriod>(); }
		}

		public List<CameraStatus> CameraStatuses
		{
			get { return _cameraStatuses; }
			set { _cameraStatuses = value ?? new List<CameraStatus>(); }
		}

		public List<CameraEvent> CameraEvents
		{
			get { return _cameraEvents; }
			set { _cameraEvents = value ?? new List<CameraEvent>(); }
		}

		public List<ForcedRecordDescriptor> ForcedRecordDescriptors
		{
			get { return _forcedRecordDescriptors; }
			set { _forcedRecordDescriptors = value ?? new List<ForcedRecordDescriptor>(); }
		}

		public List<Guid> ActiveDomeAutomaticCameraIds
		{
			get { return _activeDomeAutomaticCameraIds; }
			set { _activeDomeAutomaticCameraIds = value ?? new List<Guid>(); }
		}

		/// <summary>
		/// Initializers give each new request a fresh ServerInfo and empty lists.
		/// </summary>
		private ServerInfo _serverInfo = new ServerInfo();
		private List<CameraPeriod> _cameraPeriods = new List<CameraPeriod>();
		private List<CameraStatus> _cameraStatuses = new List<CameraStatus>();
		private List<CameraEvent> _cameraEvents = new List<CameraEvent>();
		private List<ForcedRecordDescriptor> _forcedRecordDescriptors = new List<ForcedRecordDescriptor>();
		private List<Guid> _activeDomeAutomaticCameraIds = new List<Guid>();
	}

	#region Searching

	/// <summary>
	/// Archive object and event searches answer only with a session ID, stored as given, including
	/// Guid.Empty.
	/// </summary>
	[Serializable]
	public class ArchiveObjectSearchResponse : ServerResponse
	{
		public readonly Guid SessionID;

		public ArchiveObjectSearchResponse(Guid sessionId)
		{
			SessionID = sessionId;
		}
	}

	[Serializable]
	public class ArchiveEventSearchResponse : ServerResponse
	{
		public readonly Guid SessionID;

		public ArchiveEventSearchResponse(Guid sessionId)
		{
			SessionID = sessionId;
		}
	}

	/// <summary>
	/// Returns a batch of log messages; null is refused, but an empty list is allowed.
	/// </summary>
	[Serializable]
	public class ReadNextLogMessagesResponse : ServerResponse
	{
		public readonly List<LogMessage> Result;

		public ReadNextLogMessagesResponse(List<LogMessage> result)
		{
			if (result == null)
				throw new ArgumentNullException();

			Result = result;
		}
	}

	/// <summary>
	/// Carries the log reader's session ID with no validation.
	/// </summary>
	[Serializable]
	public class InitLogReaderResponse : ServerResponse
	{
		public readonly Guid SessionID;

		public InitLogReaderResponse(Guid sessionId)
		{
			SessionID = sessionId;
		}
	}


	#endregion

	#region Health

	/// <summary>
	/// Each health response wraps one result that the constructor requires to be non-null; empty
	/// lists are allowed.
	/// </summary>
	[Serializable]
	public class GetServerStatusResponse : ServerResponse
	{
		public readonly ServerStatus Result;
		
		public GetServerStatusResponse(ServerStatus result)
		{
			if (result == null)
				throw new ArgumentNullException();

			Result = result;
		}
	}

	[Serializable]
	public class GetLoggedUsersResponse : ServerResponse
	{
		public readonly List<LoggedUser> Result;
		
		public GetLoggedUsersResponse(List<LoggedUser> result)
		{
			if (result == null)
				throw new ArgumentNullException();

			Result = result;
		}
	}

	[Serializable]
	public class GetDiskStatusesResponse : ServerResponse
	{
		public readonly List<DiskStatus> Result;
		
		public GetDiskStatusesResponse(List<DiskStatus> result)
		{
			if (result == null)
				throw new ArgumentNullException();

			Result = result;
		}
	}

	[Serializable]
	public class GetCameraStatusesResponse : ServerResponse
	{
		public readonly List<CameraStatus> Result;
		
		public GetCameraStatusesResponse(List<CameraStatus> result)
		{
			if (result == null)
				throw new ArgumentNullException();

			Result = result;
		}
	}

	[Serializable]
	public class GetDrivesResponse : ServerResponse
	{
		public readonly List<Drive> Result;
		
		public GetDrivesResponse(List<Drive> result)
		{
			if (result == null)
				throw new ArgumentNullException();

			Result = result;
		}
	}

	[Serializable]
	public class HeatmapReportResponse : ServerResponse
	{
		public readonly HeatmapReportResult Result;
		
		public HeatmapReportResponse(HeatmapReportResult result)
		{
			if (result == null)
				throw new ArgumentNullException();

			Result = result;
		}
	}

	/// <summary>
	/// Periods and Sequences use their own field names instead of Result.
	/// </summary>
	[Serializable]
	public class GetCameraPeriodsResponse : ServerResponse
	{
		public readonly List<CameraPeriod> Periods;

		public GetCameraPeriodsResponse(List<CameraPeriod> periods)
		{
			if (periods == null)
				throw new ArgumentNullException();

			Periods = periods;
		}
	}

	[Serializable]
	public class GetCameraSequencesResponse : ServerResponse
	{
		public readonly List<CameraSequence> Sequences;

		public GetCameraSequencesResponse(List<CameraSequence> sequences)
		{
			if (sequences == null)
				throw new ArgumentNullException();

			Sequences = sequences;
		}
	}

	#endregion

	/// <summary>
	/// Generic reply for a single value. Result is not null-checked, and RequestExecutor's type
	/// check needs the exact closed type, e.g. a ServerResponse&lt;int&gt; does not match
	/// ServerResponse&lt;long&gt;.
	/// </summary>
	[Serializable]
	public class ServerResponse<T> : ServerResponse
	{
		public readonly T Result;

		public ServerResponse(T value)
		{
			Result = value;
		}
	}

	/// <summary>
	/// ConfigurationVersion, Configuration, CurrentUtcTime and DomainHealth are plain fields with
	/// no normalization, so Configuration may be null.
	/// </summary>
	[Serializable]
	public class SynchronizeServerResponse : ServerResponse
	{
		public Guid ConfigurationVersion;
		public ServerConfiguration Configuration;
		public DateTime CurrentUtcTime;
		public DomainHealth DomainHealth;

		public List<CameraPeriod> CameraPeriods
		{
			get { return _cameraPeriods; }
			set { _cameraPeriods = value ?? new List<CameraPeriod>(); }
		}

		public List<CameraEvent> CameraEvents
		{
			get { return _cameraEvents; }
			set { _cameraEvents = value ?? new List<CameraEvent>(); }
		}

		public List<ForcedRecordDescriptor> ForcedRecordDescriptors
		{
			get { return _forcedRecordDescriptors; }
			set { _forcedRecordDescriptors = value ?? new List<ForcedRecordDescriptor>(); }
		}

		public List<Guid> ActiveDomeAutomaticCameraIds
		{
			get { return _activeDomeAutomaticCameraIds; }
			set { _activeDomeAutomaticCameraIds = value ?? new List<Guid>(); }
		}

		public List<Guid> EnabledModuleIds
		{
			get { return _enabledModuleIds; }
			set { _enabledModuleIds = value ?? new List<Guid>(); }
		}

		public List<Guid> UnavailableHostIds
		{
			get { return _unavailableHostIds; }
			set { _unavailableHostIds = value ?? new List<Guid>(); }
		}

		public List<ServerInfo> ServerInfos
		{
			get { return _serverInfos; }
			set { _serverInfos = value ?? new List<ServerInfo>(); }
		}

		/// <summary>
		/// Initializers are skipped during deserialization, so data without the host ID or server
		/// info lists would leave them null. Only those two are restored here; the other lists keep
		/// whatever the data held.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// Backward compatibility.
			if (_unavailableHostIds == null)
				_unavailableHostIds = new List<Guid>();
			// Backward compatibility.
			if (_serverInfos == null)
				_serverInfos = new List<ServerInfo>();
		}

		/// <summary>
		/// Initializers give newly built responses empty lists; after deserialization the values
		/// come from the data, with two of them repaired above.
		/// </summary>
		private List<CameraPeriod> _cameraPeriods = new List<CameraPeriod>();
		private List<CameraEvent> _cameraEvents = new List<CameraEvent>();
		private List<ForcedRecordDescriptor> _forcedRecordDescriptors = new List<ForcedRecordDescriptor>();
		private List<Guid> _activeDomeAutomaticCameraIds = new List<Guid>();
		private List<Guid> _enabledModuleIds = new List<Guid>();
		private List<Guid> _unavailableHostIds = new List<Guid>();
		private List<ServerInfo> _serverInfos = new List<ServerInfo>();
	}
}
