/*
 * Serializable request to start on-demand processing for a camera, carrying a request id and a
 * timeout in milliseconds. A null request id is rejected.
 */
using System;

namespace Mivolor.VMS.FR.TCPMessaging
{
	[Serializable]
	public class TcpStartOnDemandParams
	{
		public readonly Guid CameraID;
		public readonly String RequestID;
		public readonly Int32 TimeoutMs;

		public TcpStartOnDemandParams(Guid cameraId, String requestId, Int32 timeoutMs)
		{
			if (requestId == null)
				throw new ArgumentNullException();

			CameraID = cameraId;
			RequestID = requestId;
			TimeoutMs = timeoutMs;
		}
	}
}
