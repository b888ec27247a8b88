/*
 * Maps face-recognition licence types to and from localized display strings and decides whether a
 * licence permits a requested mode. FromUserString reverses ToUserString by trying each enum
 * value, so the two stay in step as long as each type has its own resource string.
 */
namespace Mivolor.VMS
{
    /// <summary>
    /// A licence stores the type in 3 bits and UnpackLicense reserves 7, so the values stay 0 to 6
    /// and never change. FRLicenseInfo.Check spends licences in ascending value, so the values
    /// rise with what a licence allows (see CheckSupport): Recognition, allowing every mode, is last.
    /// </summary>
    public enum FRLicenseType
    {
        FaceDetection = 0,
        MaskDetection = 1,
        Search = 2,
        Verification = 3,
        Analytics = 4,
        RecognitionAndAnalytics = 5,
        Recognition = 6
    }

    public static class FRLicenseTypeExtension
    {
        public static string ToUserString(this FRLicenseType type)
        {
            if (type == FRLicenseType.Search)
            {
                return Properties.Resources.FRLicenseType_Search;
            }
            if (type == FRLicenseType.Recognition)
            {
                return Properties.Resources.FRLicenseType_Recognition;
            }
            if (type == FRLicenseType.Verification)
            {
                return Properties.Resources.FRLicenseType_Verification;
            }
			if (type == FRLicenseType.Analytics)
			{
				return Properties.Resources.FRLicenseType_Analytics;
			}
			if (type == FRLicenseType.MaskDetection)
			{
				return Properties.Resources.FRLicenseType_MaskDetection;
			}
			if (type == FRLicenseType.RecognitionAndAnalytics)
			{
				return Properties.Resources.FRLicenseType_RecognitionAndAnalytics;
			}

			// FaceDetection and any value not matched above share this string.
			return Properties.Resources.FRLicenseType_FaceDetection;
        }

        public static FRLicenseType FromUserString(string userString)
        {
            foreach (FRLicenseType type in System.Enum.GetValues(typeof(FRLicenseType)))
            {
                // Matching uses the current culture and ignores case. The first value in enum
                // order whose text matches wins, and unmatched input falls back to FaceDetection.
                if (string.Compare(ToUserString(type), userString, System.StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return type;
                }
            }

			return FRLicenseType.FaceDetection;
        }

		public static bool CheckSupport(this FRLicenseType license, FRLicenseType requestedMode)
		{
			// Recognition grants every mode. For other licences, FaceDetection is always granted,
			// MaskDetection needs any licence other than FaceDetection, and any other mode needs
			// exactly that licence. For example, Analytics permits MaskDetection but not Search or
			// RecognitionAndAnalytics.
			if (license == FRLicenseType.Recognition)
			{
				return true;
			}

			if (requestedMode == FRLicenseType.FaceDetection)
			{
				return true;
			}

			if (requestedMode == FRLicenseType.MaskDetection)
			{
				return license != FRLicenseType.FaceDetection;
			}

			return license == requestedMode;
		}
    }
}
