/*
 * Maps a license edition to the product title shown to users. Branded monobrand titles replace the
 * plain ones for Lite, Professional and the fallback case. Enterprise, Corporate and Complete get
 * the same title whichever branding mode is chosen.
 */
namespace Mivolor.VMS
{
	public static class LicenseStateEditionExtension
	{
		public static string ToUserString( this LicenseStateEdition edition, bool isMonobrand )
		{
			if( isMonobrand )
			{
				if( edition == LicenseStateEdition.Lite )
				{
					return Brand.MonobrandLiteTitle;
				}
				else if( edition == LicenseStateEdition.Professional )
				{
					return Brand.MonobrandProfessionalTitle;
				}
				else if( edition == LicenseStateEdition.Enterprise )
				{
					return Brand.EnterpriseTitle;
				}
				else if( edition == LicenseStateEdition.Corporate )
				{
					return Brand.CorporateTitle;
				}
				else if( edition == LicenseStateEdition.Complete )
				{
					return Brand.CompleteTitle;
				}
				else
				{
					// Any edition not matched above gets the monobrand standard title.
					return Brand.MonobrandStandardTitle;
				}
			}
			else
			{
				if( edition == LicenseStateEdition.Lite )
					return Brand.LiteTitle;
				else if( edition == LicenseStateEdition.Professional )
				{
					return Brand.ProfessionalTitle;
				}
				else if( edition == LicenseStateEdition.Enterprise )
				{
					return Brand.EnterpriseTitle;
				}
				else if( edition == LicenseStateEdition.Corporate )
				{
					return Brand.CorporateTitle;
				}
				else if( edition == LicenseStateEdition.Complete )
				{
					return Brand.CompleteTitle;
				}
				else
				{
					// Any edition not matched above gets the standard title.
					return Brand.StandardTitle;
				}
			}
		}
	}
}
