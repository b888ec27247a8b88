namespace Mivolor.VMS
{
	/// <summary>
	/// Положение в последовательности
	/// </summary>
	public enum SequencePosition
	{
		/// <summary>
		/// Начало последовательности
		/// </summary>
		Start = 0,

		/// <summary>
		/// Конец последовательности
		/// </summary>
		End = 1,
	};

	/// <summary>
	/// Направление последовательности
	/// </summary>
	public enum SequenceDirection
	{
		/// <summary>
		/// По возрастанию
		/// </summary>
		Forward = 0,

		/// <summary>
		/// По убыванию
		/// </summary>
		Backward = 1,
	};
}
