/*
 * Serializable request for a database person search, holding a face descriptor, a match precision
 * and a matcher algorithm. Only the descriptor is checked for null. The precision is stored as
 * given, with no range check.
 */
using System;

namespace Mivolor.VMS.FR.TCPMessaging
{
	[Serializable]
	public class TcpFindPersonsInDBParams
	{
		public readonly Byte[] FaceDescriptor;
		public readonly Int32 MatchPrecision;
		public readonly FRMatcherAlgorithm MatcherAlgorithm;

		public TcpFindPersonsInDBParams(Byte[] faceDescriptor, Int32 matchPrecision, FRMatcherAlgorithm matcherAlgorithm)
		{
			if (faceDescriptor == null)
				throw new ArgumentNullException();

			FaceDescriptor = faceDescriptor;
			MatchPrecision = matchPrecision;
			MatcherAlgorithm = matcherAlgorithm;
		}
	}
}
