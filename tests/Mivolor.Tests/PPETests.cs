/*
 * Checks how PPEClassifierTypeExtension finds which protective equipment is missing, given what
 * the control zones require and what a network detected. It also checks how that list packs into
 * an int and back into a readable string, and which classifier types each of the two networks
 * offers. For Type1 the result depends on the required and detected types and on the front flag.
 * For Type2 the detected attributes (such as a red hat) and the front flag also decide which items
 * are reported at all.
 */
using System;
using System.Collections.Generic;
using Mivolor.VMS;
using Mivolor.VMS.Properties;
using Xunit;

namespace Mivolor.Tests
{
	public class PPETests
	{
		/// <summary>
		/// Builds a zone whose ClassifierTypes list holds exactly the given types, in the given
		/// order.
		/// </summary>
		private static PPEControlZone Zone( params PPEClassifierType[] types ) => new PPEControlZone { ClassifierTypes = new List<PPEClassifierType>( types ) };

		private static List<PPEClassifierType> Types( params PPEClassifierType[] types ) => new List<PPEClassifierType>( types );

		[Fact]
		public void MissingEquipmentIsFoundPackedAndNamed()
		{
			var zones = new List<PPEControlZone>
			{
				Zone( PPEClassifierType.HardHat, PPEClassifierType.SafetyVest, PPEClassifierType.SurgicalMask ),
				Zone( PPEClassifierType.SafetyVest, PPEClassifierType.WorkGloves, PPEClassifierType.HardHat ),
			};
			List<PPEClassifierType> detected = Types( PPEClassifierType.SafetyVest );

			// The zones together require HardHat, SafetyVest, SurgicalMask and WorkGloves, and
			// SafetyVest was detected. With front false, SurgicalMask is not reported, which
			// leaves HardHat and WorkGloves. HardHat appears once even though both zones list it.
			List<PPEClassifierType> missing = PPEClassifierTypeExtension.GetMissingTypes( PPENetworkType.Type1, zones, detected, new List<PPEDetectedAttribute>(), false );

			Assert.Equal( Types( PPEClassifierType.HardHat, PPEClassifierType.WorkGloves ), missing );
			int packed = PPEClassifierTypeExtension.Pack( missing );
			// 0x21 has two bits set (bits 0 and 5), one for each missing type.
			Assert.Equal( 0x21, packed );
			// Only the missing list (unpacked from 0x21) is checked. It is rendered as the
			// resource names joined by ", " in list order.
			var result = new PPEClassifierResult( PPEClassifierTypeExtension.Unpack( 4 ), PPEClassifierTypeExtension.Unpack( packed ) );
			Assert.Equal( $"{Resources.PPEClassifierType_HardHat}, {Resources.PPEClassifierType_WorkGloves}", result.GetMissingTypesString() );
			// With front true, SurgicalMask is reported as missing as well.
			Assert.Contains( PPEClassifierType.SurgicalMask, PPEClassifierTypeExtension.GetMissingTypes( PPENetworkType.Type1, zones, detected, new List<PPEDetectedAttribute>(), true ) );
		}

		[Fact]
		public void WeldingNetworkReportsGearOnlyWhereItApplies()
		{
			var noAttributes = new List<PPEDetectedAttribute>();
			var redHat = new List<PPEDetectedAttribute> { PPEDetectedAttribute.RedHat };
			var all = new List<PPEControlZone> { Zone( (PPEClassifierType[])Enum.GetValues( typeof( PPEClassifierType ) ) ) };
			// This local function fixes the Type2 network and a single zone that requires every
			// PPEClassifierType value.
			List<PPEClassifierType> Missing( List<PPEClassifierType> detected, List<PPEDetectedAttribute> attributes, bool front = true ) =>
				PPEClassifierTypeExtension.GetMissingTypes( PPENetworkType.Type2, all, detected, attributes, front );

			// With a red hat as the only attribute and nothing detected, only HardHat is missing.
			Assert.Equal( Types( PPEClassifierType.HardHat ), Missing( Types(), redHat ) );

			// With a hard hat and no attributes, the glove and fastening checks are not reported,
			// but SimpleOveralls is.
			List<PPEClassifierType> bare = Missing( Types( PPEClassifierType.HardHat ), noAttributes );
			Assert.DoesNotContain( PPEClassifierType.DielectricGloves, bare );
			Assert.DoesNotContain( PPEClassifierType.OverallsFastened, bare );
			Assert.DoesNotContain( PPEClassifierType.GlovesAreNotCurved, bare );
			Assert.Contains( PPEClassifierType.SimpleOveralls, bare );

			// A red hat with heat-proof overalls and dielectric gloves, seen from the side: the
			// fastening and glove-curvature checks are reported, SimpleOveralls and
			// HeatProofFaceShield are not, and SurgicalMask still is.
			List<PPEClassifierType> welder = Missing( Types( PPEClassifierType.HardHat, PPEClassifierType.HeatProofOveralls, PPEClassifierType.DielectricGloves ), redHat, false );
			Assert.Contains( PPEClassifierType.OverallsFastened, welder );
			Assert.Contains( PPEClassifierType.GlovesAreNotCurved, welder );
			Assert.DoesNotContain( PPEClassifierType.SimpleOveralls, welder );
			Assert.DoesNotContain( PPEClassifierType.HeatProofFaceShield, welder );
			Assert.Contains( PPEClassifierType.SurgicalMask, welder );

			// A null detected list throws ArgumentNullException rather than being treated as
			// empty.
			Assert.Throws<ArgumentNullException>( () => PPEClassifierTypeExtension.GetMissingTypes( PPENetworkType.Type1, all, null, noAttributes, true ) );
		}

		[Fact]
		public void NetworksOfferDisjointTypesSharingOnlyTheHardHat()
		{
			List<PPEClassifierType> type1 = PPEClassifierTypeExtension.GetByNetwork( PPENetworkType.Type1 );
			List<PPEClassifierType> type2 = PPEClassifierTypeExtension.GetByNetwork( PPENetworkType.Type2 );

			// Type1 offers 16 types and Type2 offers 10. HardHat is the only type in both lists.
			Assert.Equal( 16, type1.Count );
			Assert.Equal( 10, type2.Count );
			Assert.Equal( Types( PPEClassifierType.HardHat ), type1.FindAll( type2.Contains ) );
			Assert.Contains( PPEClassifierType.WorkJacket, type1 );
			// GlovesAreNotCurved counts as an attribute, while WorkJacket is plain equipment.
			Assert.True( PPEClassifierType.GlovesAreNotCurved.IsAttribute() );
			Assert.False( PPEClassifierType.WorkJacket.IsAttribute() );
		}
	}
}
