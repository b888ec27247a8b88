using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// Thrown by the client side when a request to the server cannot be carried out; the cause is
	/// kept as the inner exception.
	/// </summary>
	public class CameraClientException : Exception
	{
		public CameraClientException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
