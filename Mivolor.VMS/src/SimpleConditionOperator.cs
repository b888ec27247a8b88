namespace Mivolor.VMS
{
	/// <summary>
	/// Оператор простого условия
	/// </summary>
	public enum SimpleConditionOperator
	{
		/// <summary>
		/// Implicit values from 0; Equal is the zero default.
		/// </summary>
		Equal,
		NotEqual,
		Greater,
		GreaterOrEqual,
		Less,
		LessOrEqual,
	}
}
