/*
 * One value, InOut, numbered 0, so it is also the default.
 */
namespace Mivolor.VMS
{
	public enum CounterCalculationType
	{
		InOut
	}
}
