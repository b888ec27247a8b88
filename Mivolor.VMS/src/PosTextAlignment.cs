namespace Mivolor.VMS
{
	/// <summary>
	/// Тип распечатки
	/// </summary>
	public enum PosTextAlignment { Left = 0, Right = 1 }
}
