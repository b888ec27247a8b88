using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// One entrance or exit of a recognised person, as GetFREntrancesResponse returns them for an
	/// FREntraceSearchParams search.
	/// </summary>
	[Serializable]
	public class FREntrance
	{
	}
}
