namespace Mivolor.VMS
{
	/// <summary>
	/// Типы тревоги
	/// </summary>	
	public enum PelririaEventClass
	{
		Unknown,
		Shout,
		Siren,
		Shockwave,
		Klaxon,
		Online,
		Reboot,
		/// <summary>
		/// Members take implicit values from 0 in order, so insert only at the end to keep stored
		/// values.
		/// </summary>
		Alert
	}

	/// <summary>
	/// Тип события
	/// </summary>
	public enum PelririaEventType
	{
		System,
		Acoustic
	}
}
