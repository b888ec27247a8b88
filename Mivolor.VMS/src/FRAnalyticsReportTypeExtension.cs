/*
 * Converts FRAnalyticsReportType values to localized display strings from resources, and back.
 */
using System;

namespace Mivolor.VMS
{
	public enum FRAnalyticsReportType
	{
		InOut,
		Gender,
		Unique
	}

	public static class FRAnalyticsReportTypeExtension
	{
		public static string ToUserString(this FRAnalyticsReportType type)
		{
			if (type == FRAnalyticsReportType.InOut)
				return Properties.Resources.FRAnalyticsReportType_InOut;
			if (type == FRAnalyticsReportType.Gender)
				return Properties.Resources.FRAnalyticsReportType_Gender;
			if (type == FRAnalyticsReportType.Unique)
				return Properties.Resources.FRAnalyticsReportType_Unique;
			// Values outside the three named members give "?".
			return "?";
		}

		public static FRAnalyticsReportType FromUserString(string userString)
		{
			// Each member's display string is compared with the input, ignoring case under the
			// current culture. A string that matches none of them falls back to InOut.
			foreach (FRAnalyticsReportType type in Enum.GetValues(typeof(FRAnalyticsReportType)))
			{
				if (string.Compare(type.ToUserString(), userString, StringComparison.CurrentCultureIgnoreCase) == 0)
					return type;
			}
			return FRAnalyticsReportType.InOut;
		}
	}
}
