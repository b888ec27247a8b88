/*
 * Serializable request that carries a camera id plus either a person id or image bytes. Each
 * constructor leaves the other field at its default value.
 */
using System;

namespace Mivolor.VMS.FR.TCPMessaging
{
	[Serializable]
	public class TcpCheckPresenceParams
	{
		public readonly Guid CameraId;
		public readonly Guid PersonId;
		public readonly Byte[] ImageData;

		public TcpCheckPresenceParams(Guid cameraId, Guid personId)
		{
			CameraId = cameraId;
			PersonId = personId;
		}

		public TcpCheckPresenceParams(Guid cameraId, Byte[] imageData)
		{
			CameraId = cameraId;
			ImageData = imageData;
		}
	}
}
