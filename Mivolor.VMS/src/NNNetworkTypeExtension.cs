/*
 * Converts NNNetworkType to and from display strings, and decides which object groups each network
 * supports.
 */
namespace Mivolor.VMS
{
	public static class NNNetworkTypeExtension
	{
		public static string ToUserString(this NNNetworkType mode)
		{
			if (mode == NNNetworkType.People2People)
				return Properties.Resources.NNNetworkType_People2People;
			if (mode == NNNetworkType.Default)
				return Properties.Resources.NNNetworkType_Default;
			return "?";
		}

		public static NNNetworkType FromUserString(string userString)
		{
			// Any string other than the People2People one, including "?", gives Default.
			if (userString == Properties.Resources.NNNetworkType_People2People)
				return NNNetworkType.People2People;
			return NNNetworkType.Default;
		}

		/// <summary>
		/// Default is checked with NotIn(Head), and People2People with In(Person, Head). Any other
		/// network value gives false.
		/// </summary>
		public static bool IsGroupSupported(this NNNetworkType network, NNObjectGroupType group)
		{
			if (network == NNNetworkType.Default)
				return group.NotIn(NNObjectGroupType.Head);
			return network == NNNetworkType.People2People
				&& group.In(NNObjectGroupType.Person, NNObjectGroupType.Head);
		}
	}
}
