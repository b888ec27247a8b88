namespace Mivolor.VMS
{
	/// <summary>
	/// The code names no member.
	/// </summary>
	public enum ClientUpdateFormat
	{
	}
}
