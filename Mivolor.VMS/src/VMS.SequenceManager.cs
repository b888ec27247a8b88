/*
 * Flips a sequence direction; any value other than Forward becomes Forward.
 */
namespace Mivolor.VMS
{
	public static class SequenceDirectionExtension
	{
		public static SequenceDirection Invert(this SequenceDirection direction)
		{
			return direction == SequenceDirection.Forward ? SequenceDirection.Backward : SequenceDirection.Forward;
		}
	}
}
