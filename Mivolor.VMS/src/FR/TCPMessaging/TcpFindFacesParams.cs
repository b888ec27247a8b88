/*
 * Serializable request carrying image bytes and the matcher algorithm for a face search. Null
 * image bytes are rejected in the constructor.
 */
using System;

namespace Mivolor.VMS.FR.TCPMessaging
{
	[Serializable]
	public class TcpFindFacesParams
	{
		public readonly Byte[] ImageBytes;
		public readonly FRMatcherAlgorithm MatcherAlgorithm;

		public TcpFindFacesParams(Byte[] imageBytes, FRMatcherAlgorithm matcherAlgorithm)
		{
			if (imageBytes == null)
				throw new ArgumentNullException();

			ImageBytes = imageBytes;
			MatcherAlgorithm = matcherAlgorithm;
		}
	}
}
