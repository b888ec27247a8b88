/*
 * Maps NNCounterMode values to display strings from resources, and back again by exact,
 * case-sensitive match.
 */
namespace Mivolor.VMS
{
	public static class NNCounterModeExtension
	{
		public static string ToUserString(this NNCounterMode mode)
		{
			if (mode == NNCounterMode.PeopleAlg1)
				return Properties.Resources.NNMode_CounterAndStaff_PeopleAlg1;
			if (mode == NNCounterMode.PeopleAlg2)
				return Properties.Resources.NNMode_CounterAndStaff_PeopleAlg2;
			if (mode == NNCounterMode.Heads)
				return Properties.Resources.NNMode_CounterAndStaff_Heads;
			if (mode == NNCounterMode.Transport)
				return Properties.Resources.NNMode_CounterAndStaff_Transport;
			// Unknown values give "?", which FromUserString maps back to PeopleAlg1.
			return "?";
		}

		/// <summary>
		/// PeopleAlg1 is the fallback for any unmatched string, so it needs no check of its own.
		/// These resource strings are shared with NNStaffControlModeExtension.
		/// </summary>
		public static NNCounterMode FromUserString(string userString)
		{
			if (userString == Properties.Resources.NNMode_CounterAndStaff_PeopleAlg2)
				return NNCounterMode.PeopleAlg2;
			if (userString == Properties.Resources.NNMode_CounterAndStaff_Heads)
				return NNCounterMode.Heads;
			if (userString == Properties.Resources.NNMode_CounterAndStaff_Transport)
				return NNCounterMode.Transport;
			return NNCounterMode.PeopleAlg1;
		}
	}
}
