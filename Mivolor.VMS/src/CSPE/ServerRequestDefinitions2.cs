/*
 * Declares face recognition messages: a request to find faces in an image, a request to verify a
 * face for a camera, and a response for each. Image bytes are sent as given but must be non-null,
 * and both responses refuse a null result.
 */
using System;

namespace Mivolor.VMS.CSPE
{
	[Serializable]
	public class FRFindFacesRequest : ServerRequest  
	{
		public readonly byte[] ImageData;

		public FRFindFacesRequest(byte[] imageData)
		{
			if (imageData == null)
				throw new ArgumentNullException();

			ImageData = imageData;
		}
	}

	[Serializable]
	public class FRFindFacesResponse : ServerResponse 
	{
		public readonly System.Collections.Generic.List<FRFoundFace> Result;

		public FRFindFacesResponse(System.Collections.Generic.List<FRFoundFace> result)
		{
			if (result == null)
				throw new ArgumentNullException();

			Result = result;
		}
	}
	
	[Serializable]
	public class FRVerifyFaceRequest : ServerRequest 
	{
		public readonly Guid CameraID;
		public readonly byte[] ImageData;

		/// <summary>
		/// Only the image array is checked; the camera ID is taken as given, including Guid.Empty.
		/// </summary>
		public FRVerifyFaceRequest(Guid cameraId, byte[] imageData)
		{
			if (imageData == null)
				throw new ArgumentNullException();

			CameraID = cameraId;
			ImageData = imageData;
		}
	}
	
	[Serializable]
	public class FRVerifyFaceResponse : ServerResponse {
		public readonly FRVerificationResult Result;

		public FRVerifyFaceResponse(FRVerificationResult result)
		{
			if (result == null)
				throw new ArgumentNullException();

			Result = result;
		}
	}
}
