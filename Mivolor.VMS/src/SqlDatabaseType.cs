namespace Mivolor.VMS
{
	/// <summary>
	/// Тип базы данных
	/// </summary>
	public enum SqlDatabaseType
	{
		/// <summary>
		/// Implicit values; Firebird is 0 and the default for an unset field.
		/// </summary>
		Firebird,
		Postgres,
	}
}
