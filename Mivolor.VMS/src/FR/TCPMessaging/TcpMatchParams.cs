/*
 * Serializable request carrying the two face descriptors to compare. The constructor rejects a
 * null for either one.
 */
using System;

namespace Mivolor.VMS.FR.TCPMessaging
{
	[Serializable]
	public class TcpMatchParams
	{
		public readonly Byte[] DescriptorA;
		public readonly Byte[] DescriptorB;

		public TcpMatchParams(Byte[] descriptorA, Byte[] descriptorB)
		{
			if (descriptorA == null || descriptorB == null)
				throw new ArgumentNullException();

			DescriptorA = descriptorA;
			DescriptorB = descriptorB;
		}
	}
}
