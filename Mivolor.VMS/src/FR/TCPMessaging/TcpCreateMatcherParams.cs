/*
 * Serializable request that carries only the matcher algorithm to use when a matcher is created.
 */
using System;

namespace Mivolor.VMS.FR.TCPMessaging
{
	[Serializable]
	public class TcpCreateMatcherParams
	{
		public readonly FRMatcherAlgorithm MatcherAlgorithm;

		public TcpCreateMatcherParams(FRMatcherAlgorithm matcherAlgorithm)
		{
			MatcherAlgorithm = matcherAlgorithm;
		}
	}
}
