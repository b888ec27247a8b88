namespace Mivolor.VMS
{
	/// <summary>
	/// Тип события VAD
	/// </summary>
	public enum VADEventType
	{
		/// <summary>
		/// Implicit values from 0; an unset field reads as Enter.
		/// </summary>
		Enter,
		Leave,
	}

	/// <summary>
	/// Тип пакета VAD
	/// </summary>
	public enum VADPacketType
	{
		CardIsNear,
		Entrance,
		Exit,
	}
}
