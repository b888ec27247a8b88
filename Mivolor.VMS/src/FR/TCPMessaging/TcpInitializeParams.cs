/*
 * Serializable initialization request carrying database settings, the VMS version, the database
 * file name, a license count and a demo flag. The license count is sent twice: clamped into a byte
 * field, and in full in an optional 32-bit field.
 */
using System;
using System.Runtime.Serialization;

namespace Mivolor.VMS.FR.TCPMessaging
{
	[Serializable]
	public class TcpInitializeParams
	{
		public readonly FirebirdConfig FirebirdConfig;
		public readonly Version VmsVersion;
		public readonly String DBFileName;
		public readonly Byte LicenseCount;
		public readonly Boolean IsDemoMode;

		// Если не больше нуля - берём из LicenseCount
		[OptionalField] private Int32 _licenseCount32 = 0;

		/// <summary>
		/// Readers should use this property, not the byte field. For example, 300 licences gives
		/// 300. Data that lacks the optional field leaves it at 0, so the byte value is used
		/// instead.
		/// </summary>
		public Int32 LicenseCount32 { get { return (_licenseCount32 > 0) ? _licenseCount32 : LicenseCount; } }

		public TcpInitializeParams(FirebirdConfig firebirdConfig, Version vmsVersion, String dbFileName, Int32 licenseCount, Boolean isDemoMode)
		{
			if (firebirdConfig == null || vmsVersion == null || dbFileName == null)
				throw new ArgumentNullException();
			
			this.FirebirdConfig = firebirdConfig;
			this.VmsVersion = vmsVersion;
			this.DBFileName = dbFileName;
			// Clamped to Byte.MaxValue, so 300 becomes 255 here while the next line keeps the full
			// 300.
			this.LicenseCount = (Byte)Math.Min(licenseCount, Byte.MaxValue);
			this.IsDemoMode = isDemoMode;
			this._licenseCount32 = licenseCount;
		}
	}
}
