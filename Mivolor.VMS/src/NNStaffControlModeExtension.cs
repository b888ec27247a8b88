/*
 * Maps NNStaffControlMode values to display strings, and back again by exact match. It reuses the
 * resource strings that NNCounterModeExtension uses for the same names.
 */
namespace Mivolor.VMS
{
	public static class NNStaffControlModeExtension
	{
		public static string ToUserString(this NNStaffControlMode mode)
		{
			if (mode == NNStaffControlMode.PeopleAlg1)
				return Properties.Resources.NNMode_CounterAndStaff_PeopleAlg1;
			if (mode == NNStaffControlMode.PeopleAlg2)
				return Properties.Resources.NNMode_CounterAndStaff_PeopleAlg2;
			if (mode == NNStaffControlMode.Heads)
				return Properties.Resources.NNMode_CounterAndStaff_Heads;
			// Values other than the three named members give "?".
			return "?";
		}

		public static NNStaffControlMode FromUserString(string userString)
		{
			if (userString == Properties.Resources.NNMode_CounterAndStaff_PeopleAlg2)
				return NNStaffControlMode.PeopleAlg2;
			if (userString == Properties.Resources.NNMode_CounterAndStaff_Heads)
				return NNStaffControlMode.Heads;
			// Any unmatched string, including "?", falls back to PeopleAlg1.
			return NNStaffControlMode.PeopleAlg1;
		}
	}
}
