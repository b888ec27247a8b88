namespace Mivolor.VMS
{
	/// <summary>
	/// Default is 0, the value a deserialized exception without a reason keeps.
	/// </summary>
	public enum AccessExceptionReason
	{
		Default
	}
}
