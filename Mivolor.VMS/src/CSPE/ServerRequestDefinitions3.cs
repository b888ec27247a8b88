/*
 * Declares messages for listing cameras, reading a camera's archive and starting live view, each a
 * serializable data holder. The archive read and live view responses carry a session ID. Only
 * reference arguments such as the camera list and the live view camera are null-checked.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS.CSPE
{
	[Serializable]
	public class GetCamerasRequest : ServerRequest
	{
		public GetCamerasRequest()
		{
		}
	}
	
	[Serializable]
	public class GetCamerasResponse : ServerResponse
	{
		public readonly List<Camera> Result;
		
		public GetCamerasResponse(List<Camera> result)
		{
			if (result == null) throw new ArgumentNullException();
			
			Result = result;
		}
	}
	
	/// <summary>
	/// The archive read starts at TimeFrom and runs in the given direction; AutoPauseFrameCount and
	/// the flags go to the server without checks.
	/// </summary>
	[Serializable]
	public class ArchiveReadRequest : ServerRequest {
		public readonly Guid CameraID;
		public readonly DateTime TimeFrom;
		public readonly SequenceDirection Direction;
		public readonly ArchiveRecompression Recompression;
		public readonly bool NoDelay;
		public readonly int AutoPauseFrameCount;
		public readonly bool LoadAnalytics;

		public ArchiveReadRequest(Guid cameraId, DateTime timeFrom, SequenceDirection direction, ArchiveRecompression recompression, bool noDelay, int autoPauseFrameCount, bool loadAnalytics)
		{
			CameraID = cameraId;
			TimeFrom = timeFrom;
			Direction = direction;
			Recompression = recompression;
			NoDelay = noDelay;
			AutoPauseFrameCount = autoPauseFrameCount;
			LoadAnalytics = loadAnalytics;
		}
	}
	
	/// <summary>
	/// Unlike the other responses it has no constructor and a mutable field, so SessionID stays
	/// Guid.Empty until assigned.
	/// </summary>
	[Serializable]
	public class ArchiveReadResponse : ServerResponse
	{
		public Guid SessionID;
	}
	
	[Serializable]
	public class LifeViewResponse : ServerResponse {
		public Guid SessionID;
		public DateTime ServerTime;

		public LifeViewResponse(Guid sessionId, DateTime serverTime)
		{
			SessionID = sessionId;
			ServerTime = serverTime;
		}
	}
	
	/// <summary>
	/// Only the camera is null-checked; FPS and Time pass through as given.
	/// </summary>
	[Serializable]
	public class LifeViewRequest : ServerRequest {
		public readonly Camera Camera;
		public readonly bool BaseSource;
		public readonly int FPS;
		public readonly bool UseTestView;
		public readonly DateTime Time;

		public LifeViewRequest(Camera camera, bool baseSource, int fps, bool useTestView, System.DateTime time)
		{
			if (camera == null)
				throw new ArgumentNullException();

			Camera = camera;
			BaseSource = baseSource;
			FPS = fps;
			UseTestView = useTestView;
			Time = time;
		}
	}
}
