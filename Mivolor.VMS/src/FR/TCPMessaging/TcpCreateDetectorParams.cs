/*
 * Serializable request naming the camera and the camera module a detector is created for. A null
 * module is rejected when it is constructed.
 */
using System;

namespace Mivolor.VMS.FR.TCPMessaging
{
	[Serializable]
	public class TcpCreateDetectorParams
	{
		public readonly FRCameraModule Module;
		public readonly Guid CameraID;

		public TcpCreateDetectorParams(Guid cameraId, FRCameraModule module)
		{
			if (module == null)
				throw new ArgumentNullException();

			CameraID = cameraId;
			Module = module;
		}
	}
}
