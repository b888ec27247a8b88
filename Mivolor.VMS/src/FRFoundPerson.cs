/*
 * An immutable pair of a person identifier and a float factor, both fixed at construction.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public class FRFoundPerson
	{
		public readonly Guid PersonID;
		public readonly float Factor;

		public FRFoundPerson(Guid personId, float factor)
		{
			PersonID = personId;
			Factor = factor;
		}
	}
}
