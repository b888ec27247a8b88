namespace Mivolor.VMS
{
	/// <summary>
	/// Тип записи профиля
	/// </summary>
	public enum RecProfileWriteType
	{
		/// <summary>
		/// По требованию
		/// </summary>
		Demand,

		/// <summary>
		/// Постоянная
		/// </summary>
		Constant,

		/// <summary>
		/// По движению
		/// </summary>
		Motion,
	}
}
