namespace Mivolor.VMS
{
	/// <summary>
	/// Read from one byte of the stream (BinaryReadHelper.ReadFRAnalytics). The code names no member.
	/// </summary>
	public enum FRAnalyticsType
	{
	}
}
