using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// One face recognition analytics counter as the server sends it: the kind of value (a byte on
	/// the wire) and the value (an unsigned 32-bit number).
	/// </summary>
	[Serializable]
	public struct FRAnalyticsResult
	{
		public FRAnalyticsType Type { get; set; }
		public uint Value { get; set; }
	}
}
