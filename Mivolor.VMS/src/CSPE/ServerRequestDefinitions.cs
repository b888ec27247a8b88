/*
 * Declares serializable request and response messages for interactive map images, for adding or
 * removing a host from a domain, and for PTZ camera control. Each is an immutable carrier whose
 * readonly fields are set once in the constructor; some constructors reject null references and
 * others accept any value. The requests inherit the credential and client fields of ServerRequest,
 * and RequestExecutor gives the domain add and remove requests a longer timeout.
 */
using System;

namespace Mivolor.VMS.CSPE
{
	/// <summary>
	/// Identifies the map by ID only; the matching response carries the image, which its
	/// constructor does not check for null.
	/// </summary>
	[Serializable]
	public class GetInteractiveMapImageRequest : ServerRequest
	{
		public readonly Guid InteractiveMapID;

		public GetInteractiveMapImageRequest(Guid interactiveMapId)
		{
			InteractiveMapID = interactiveMapId;
		}
	}

	/// <summary>
	/// Carries the host and a NamePasswordHashPair, both required to be non-null; RequestExecutor
	/// allows 1.5 times the usual timeout for it and for the removal request.
	/// </summary>
	[Serializable]
	public class AddHostToDomainRequest : ServerRequest
	{
		public readonly Host Host;
		public readonly NamePasswordHashPair AuthPair;

		public AddHostToDomainRequest(Host host, NamePasswordHashPair authPair)
		{
			if (host == null || authPair == null)
				throw new ArgumentNullException();

			Host = host;
			AuthPair = authPair;
		}
	}

	/// <summary>
	/// Like the add request, this throws on a null host.
	/// </summary>
	[Serializable]
	public class RemoveHostFromDomainRequest : ServerRequest
	{
		public readonly Host Host;

		public RemoveHostFromDomainRequest(Host host)
		{
			if (host == null)
				throw new ArgumentNullException();

			Host = host;
		}
	}

	/// <summary>
	/// Returns the resulting server configuration, which must not be null at construction.
	/// </summary>
	[Serializable]
	public class AddHostToDomainResponse : ServerResponse
	{
		public readonly ServerConfiguration Configuration;

		public AddHostToDomainResponse(ServerConfiguration configuration)
		{
			if (configuration == null)
				throw new ArgumentNullException();

			Configuration = configuration;
		}
	}

	[Serializable]
	public class GetInteractiveMapImageResponse : ServerResponse
	{
		public readonly InteractiveMapImage MapImage;

		public GetInteractiveMapImageResponse(InteractiveMapImage mapImage)
		{
			MapImage = mapImage;
		}
	}

	#region PTZ

	/// <summary>
	/// Wraps the camera's absolute position; null is not rejected.
	/// </summary>
	[Serializable]
	public class PtzGetAbsolutePositionResponse : ServerResponse
	{
		public readonly PtzAbsolutePosition Result;

		public PtzGetAbsolutePositionResponse(PtzAbsolutePosition result)
		{
			Result = result;
		}
	}

	[Serializable]
	public class PtzGetAbsolutePositionRequest : ServerRequest
	{
		public readonly Guid CameraID;

		public PtzGetAbsolutePositionRequest(Guid cameraId)
		{
			CameraID = cameraId;
		}
	}

	/// <summary>
	/// Moves the camera with the given ID to the given absolute position; neither value is
	/// validated here.
	/// </summary>
	[Serializable]
	public class PtzPerformAbsoluteMoveRequest : ServerRequest
	{
		public readonly Guid CameraID;
		public readonly PtzAbsolutePosition Position;

		public PtzPerformAbsoluteMoveRequest(Guid cameraId, PtzAbsolutePosition position)
		{
			CameraID = cameraId;
			Position = position;
		}
	}

	/// <summary>
	/// Carries an integer parameter next to the operation, passed through without any range check.
	/// </summary>
	[Serializable]
	public class PtzDoAdvancedOperationRequest : ServerRequest
	{
		public readonly Guid CameraID;
		public readonly PtzAdvancedOperation Operation;
		public readonly int OperationParam;

		public PtzDoAdvancedOperationRequest(Guid cameraId, PtzAdvancedOperation operation, int operationParam)
		{
			CameraID = cameraId;
			Operation = operation;
			OperationParam = operationParam;
		}
	}

	/// <summary>
	/// Continuous zoom and continuous move each come as a start and stop pair: the start request
	/// carries speed and direction, and the stop request carries only the camera ID.
	/// </summary>
	[Serializable]
	public class PtzStopContiniousZoomRequest : ServerRequest
	{
		public readonly Guid CameraID;

		public PtzStopContiniousZoomRequest(Guid cameraId)
		{
			CameraID = cameraId;
		}
	}

	[Serializable]
	public class PtzStartContiniousZoomRequest : ServerRequest
	{
		public readonly Guid CameraID;
		public readonly PtzZoomSpeed Speed;
		public readonly PtzZoomDirection Direction;

		public PtzStartContiniousZoomRequest(Guid cameraId, PtzZoomSpeed speed, PtzZoomDirection direction)
		{
			CameraID = cameraId;
			Speed = speed;
			Direction = direction;
		}
	}

	[Serializable]
	public class PtzStopContiniousMoveRequest : ServerRequest
	{
		public readonly Guid CameraID;

		public PtzStopContiniousMoveRequest(Guid cameraId)
		{
			CameraID = cameraId;
		}
	}

	/// <summary>
	/// Direction here is an integer Angle rather than a PtzMoveDirection, and no range is enforced.
	/// </summary>
	[Serializable]
	public class PtzStartContiniousMoveRequest : ServerRequest
	{
		public readonly Guid CameraID;
		public readonly PtzMoveSpeed Speed;
		public readonly int Angle;

		public PtzStartContiniousMoveRequest(Guid cameraId, PtzMoveSpeed speed, int angle)
		{
			CameraID = cameraId;
			Speed = speed;
			Angle = angle;
		}
	}

	[Serializable]
	public class PtzZoomRequest : ServerRequest
	{
		public readonly Guid CameraID;
		public readonly PtzZoomSpeed Speed;
		public readonly PtzZoomDirection Direction;

		public PtzZoomRequest(Guid cameraId, PtzZoomSpeed speed, PtzZoomDirection direction)
		{
			CameraID = cameraId;
			Speed = speed;
			Direction = direction;
		}
	}

	/// <summary>
	/// Unlike PtzStartContiniousMoveRequest, direction is a PtzMoveDirection value rather than an
	/// angle.
	/// </summary>
	[Serializable]
	public class PtzMoveRequest : ServerRequest
	{
		public readonly Guid CameraID;
		public readonly PtzMoveSpeed Speed;
		public readonly PtzMoveDirection Direction;

		public PtzMoveRequest(Guid cameraId, PtzMoveSpeed speed, PtzMoveDirection direction)
		{
			CameraID = cameraId;
			Speed = speed;
			Direction = direction;
		}
	}

	#endregion
}
