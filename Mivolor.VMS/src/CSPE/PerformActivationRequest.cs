/*
 * Serializable activation request carrying serial number, hardware code and brand name; the
 * constructor throws if any of the three is null.
 */
using System;

namespace Mivolor.VMS.CSPE
{
	[Serializable]
	public class PerformActivationRequest : ServerRequest
	{
		public readonly string SerialNumber;
		public readonly string HardwareCode;
		public readonly string BrandName;

		public PerformActivationRequest(string serialNumber, string hardwareCode, string brandName)
		{
			if (serialNumber == null || hardwareCode == null || brandName == null)
				throw new ArgumentNullException();

			SerialNumber = serialNumber;
			HardwareCode = hardwareCode;
			BrandName = brandName;
		}
	}
}
