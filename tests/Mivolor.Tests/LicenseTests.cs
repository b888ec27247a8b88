/*
 * Checks how module licences are packed into ServerInfo and read back from it. The face
 * recognition licence is two bytes, each holding a type and a count; the LPR licence takes its
 * count and flags from two module entries. The tests pack values with Half and Packed, store them
 * with SetModuleLicense and read them through the module getters, then check which modules and
 * analytics a server allows.
 */
using System;
using System.Collections.Generic;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	public class LicenseTests
	{
		// One licence byte: type in the top 3 bits, count in the low 5 (type 7 extends the other byte's count).
		private static int Half( int type, int count ) => ( type << 5 ) | count;

		/// <summary>
		/// Joins two licence bytes into one 16-bit value, with the first in the low byte.
		/// </summary>
		private static ushort Packed( int low, int high ) => (ushort)( low | ( high << 8 ) );

		[Fact]
		public void FrLicenceAllowsAsManyCamerasAsItCountsAndRefusesTheNext()
		{
			var server = new ServerInfo();
			// Recognition with 2 and Analytics with 1 add up to 3, which is also what
			// GetModuleLicense returns for the module.
			server.SetModuleLicense( FRCameraModule.ModuleID, Packed( Half( (int)FRLicenseType.Recognition, 2 ), Half( (int)FRLicenseType.Analytics, 1 ) ) );

			FRLicenseInfo licence = server.GetFRModuleLicense();

			Assert.Equal( 3, server.GetModuleLicense( FRCameraModule.ModuleID ) );
			Assert.True( server.GetModuleEnabled( FRCameraModule.ModuleID ) );
			// Three requested types fit the count of 3; a fourth makes Check fail.
			Assert.True( licence.Check( new List<FRLicenseType> { FRLicenseType.Analytics, FRLicenseType.Recognition, FRLicenseType.Search } ) );
			Assert.False( licence.Check( new List<FRLicenseType> { FRLicenseType.Analytics, FRLicenseType.Recognition, FRLicenseType.Search, FRLicenseType.FaceDetection } ) );
			Assert.Equal( 3, licence.GetTotalCount() );
		}

		[Fact]
		public void FrLicenceUnpackingMergesHalvesAndExtendsTheCount()
		{
			// Type 7 in the high byte extends the low byte's count: 31 | 31 << 5 = 1023, on a
			// single Search entry.
			FRLicenseInfo extended = FRCameraModule.UnpackLicense( Packed( Half( (int)FRLicenseType.Search, 31 ), Half( 7, 31 ) ) );
			FRLicenseDesc single = Assert.Single( extended.Descs );
			Assert.Equal( FRLicenseType.Search, single.Type );
			Assert.Equal( 1023, single.Count );

			// 0x2523 holds low byte 0x23 (type 1, count 3) and high byte 0x25 (type 1, count 5).
			// The shared type merges into one entry of 3 + 5 = 8.
			FRLicenseDesc merged = Assert.Single( FRCameraModule.UnpackLicense( 0x2523 ).Descs );
			Assert.Equal( (FRLicenseType)1, merged.Type );
			Assert.Equal( 8, merged.Count );

			// A zero count yields no entry. A total of 1000 + 50 is held at 1023, the largest
			// count the extended form can carry.
			Assert.Empty( FRCameraModule.UnpackLicense( Packed( Half( (int)FRLicenseType.Recognition, 0 ), 0 ) ).Descs );
			Assert.Equal( 1023, new FRLicenseInfo( new List<FRLicenseDesc> { new FRLicenseDesc( FRLicenseType.Search, 1000 ), new FRLicenseDesc( FRLicenseType.Analytics, 50 ) } ).GetTotalCount() );
		}

		[Fact]
		public void FrLicenceTypeSupportsOnlyItsOwnModesBesidesTheSharedOnes()
		{
			// Recognition accepts Verification and Search accepts face and mask detection.
			// FaceDetection does not accept mask detection, Search does not accept Verification,
			// and RecognitionAndAnalytics does not accept plain Recognition.
			Assert.True( FRLicenseTypeExtension.CheckSupport( FRLicenseType.Recognition, FRLicenseType.Verification ) );
			Assert.True( FRLicenseTypeExtension.CheckSupport( FRLicenseType.Search, FRLicenseType.FaceDetection ) );
			Assert.True( FRLicenseTypeExtension.CheckSupport( FRLicenseType.Search, FRLicenseType.MaskDetection ) );
			Assert.False( FRLicenseTypeExtension.CheckSupport( FRLicenseType.FaceDetection, FRLicenseType.MaskDetection ) );
			Assert.False( FRLicenseTypeExtension.CheckSupport( FRLicenseType.Search, FRLicenseType.Verification ) );
			Assert.False( FRLicenseTypeExtension.CheckSupport( FRLicenseType.RecognitionAndAnalytics, FRLicenseType.Recognition ) );
		}

		[Fact]
		public void LprLicenceCountAndFlagsComeFromTwoModuleEntries()
		{
			var server = new ServerInfo();
			// A server with no LPR entry reports a count of 0.
			Assert.Equal( 0, server.GetLPRModuleLicense().Count );

			// The expected count of 5 equals the low five bits of 0xE5. With no flags entry set,
			// every flag stays false.
			server.SetModuleLicense( LPRCameraModule.ModuleID, 0xE5 );
			LPRLicenseInfo countOnly = server.GetLPRModuleLicense();
			Assert.Equal( 5, countOnly.Count );
			Assert.False( countOnly.IsNova || countOnly.IsHighway || countOnly.IsGlobal || countOnly.IsSpecial );

			// 0x0A sets two bits, and exactly two flags, Highway and Special, come out true. An
			// empty byte array counts as no licence.
			server.SetModuleLicense( LPRCameraModule.FlagsBlockID, 0x0A );
			LPRLicenseInfo flagged = server.GetLPRModuleLicense();
			Assert.True( flagged.IsHighway && flagged.IsSpecial );
			Assert.False( flagged.IsNova || flagged.IsGlobal );
			Assert.Equal( 0, LPRCameraModule.GetTotalLicenseCount( new byte[ 0 ] ) );
		}

		[Fact]
		public void ModuleLicencesAndEditionDecideWhatTheServerAllows()
		{
			var server = new ServerInfo { Edition = LicenseStateEdition.Standard, PlatformID = PlatformID.MacOSX };
			Guid enabled = Guid.NewGuid(), disabled = Guid.NewGuid(), negative = Guid.NewGuid();
			// Only the module set to true is listed as enabled; false and -1 are left out. A clone
			// compares equal and keeps that list, and an unknown ID reads as 0.
			server.SetModuleLicense( enabled, true );
			server.SetModuleLicense( disabled, false );
			server.SetModuleLicense( negative, -1 );

			Assert.Equal( new List<Guid> { enabled }, server.GetAllEnabledModuleIDs() );
			var copy = (ServerInfo)server.Clone();
			Assert.Equal( server, copy );
			Assert.Equal( new List<Guid> { enabled }, copy.GetAllEnabledModuleIDs() );
			Assert.Equal( 0, server.GetModuleLicense( Guid.NewGuid() ) );

			// The Standard edition needs the monobrand flag for server analytics. Lite is refused
			// even with the flag, and Professional is allowed without it.
			Assert.False( server.AreServerAnalyticsPermited() );
			server.IsMonobrand = true;
			Assert.True( server.AreServerAnalyticsPermited() );
			Assert.False( new ServerInfo { Edition = LicenseStateEdition.Lite, IsMonobrand = true }.AreServerAnalyticsPermited() );
			Assert.True( new ServerInfo { Edition = LicenseStateEdition.Professional }.AreServerAnalyticsPermited() );
		}
	}
}
