using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// The answer of the face recognition module to a presence check (IFRInternalFactory.CheckPresence),
	/// passed on to the client in FRVerifyFaceResponse.
	/// </summary>
	[Serializable]
	public class FRVerificationResult
	{
	}
}
