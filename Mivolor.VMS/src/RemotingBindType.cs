namespace Mivolor.VMS
{
	/// <summary>
	/// Способ привязки удаленного взаимодействия
	/// </summary>
	public enum RemotingBindType
	{
		/// <summary>
		/// Автоматически
		/// </summary>
		Auto,

		/// <summary>
		/// По имени DNS
		/// </summary>
		Dns,

		/// <summary>
		/// Заданный адрес
		/// </summary>
		SpecifiedAddress,
	}
}
