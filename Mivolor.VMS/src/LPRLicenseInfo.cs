/*
 * Plain holder of a count and four flags. The copy constructor copies each of them and rejects
 * null.
 */
using System;

namespace Mivolor.VMS
{
	public class LPRLicenseInfo
	{
		public int Count;
		public bool IsNova;
		public bool IsHighway;
		public bool IsGlobal;
		public bool IsSpecial;

		public LPRLicenseInfo()
		{
		}

		public LPRLicenseInfo(LPRLicenseInfo info)
		{
			if (info == null)
				throw new ArgumentNullException();
			Count = info.Count;
			IsNova = info.IsNova;
			IsHighway = info.IsHighway;
			IsGlobal = info.IsGlobal;
			IsSpecial = info.IsSpecial;
		}
	}
}
