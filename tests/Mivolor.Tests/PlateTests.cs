/*
 * Checks how AutoMarshalEventPostParser reads a recognizer's post, given as lines of key=value,
 * into a camera id, a recognized flag and an LPREventInfo. Missing or unreadable fields get fixed
 * fallbacks. It also checks how user-entered plates are normalised before saving and how plates
 * are split into groups for display, according to the country stencil.
 */
using System;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	public class PlateTests
	{
		/// <summary>
		/// Joins the lines with Environment.NewLine, which is the line separator the parser is
		/// given here.
		/// </summary>
		private static string Post( params string[] lines ) => string.Join( Environment.NewLine, lines );

		[Fact]
		public void RecognizerPostBecomesAPlateEventOfItsCamera()
		{
			var camera = Guid.NewGuid();
			string post = Post( "VideoChannel=" + camera, "VideoChannelName=Gate 1", "Status=Recognized", "TimeStamp=2024-01-02T03:04:05",
				"Plate=A123BC77", "PlateStencil=RU", "Direction=topdown", "Passage=Exit" );

			LPREventInfo info = AutoMarshalEventPostParser.ParseInfo( post );

			Assert.Equal( camera, AutoMarshalEventPostParser.ParseCameraId( post ) );
			Assert.True( AutoMarshalEventPostParser.ParseRecognized( post ) );
			Assert.Equal( new DateTime( 2024, 1, 2, 3, 4, 5 ), info.Time );
			Assert.Equal( "A123BC77", info.Plate );
			Assert.Equal( "RU", info.Stencil );
			Assert.Equal( LPRMovementDirection.TopDown, info.Direction );
			Assert.Equal( LPRPassage.Exit, info.Passage );
		}

		[Fact]
		public void PostFieldsFallBackWhenMissingOrUnreadable()
		{
			var named = Guid.NewGuid();
			// "7" is not a Guid, so the camera id is taken from VideoChannelName instead. With
			// neither field present, the result is Guid.Empty.
			Assert.Equal( named, AutoMarshalEventPostParser.ParseCameraId( Post( "VideoChannel=7", "VideoChannelName=" + named ) ) );
			Assert.Equal( Guid.Empty, AutoMarshalEventPostParser.ParseCameraId( Post( "Plate=X" ) ) );
			// The post counts as recognized unless Status says otherwise. A post without Status is
			// recognized, and a null post is not.
			Assert.False( AutoMarshalEventPostParser.ParseRecognized( Post( "Status=notrecognized" ) ) );
			Assert.True( AutoMarshalEventPostParser.ParseRecognized( Post( "Plate=X" ) ) );
			Assert.False( AutoMarshalEventPostParser.ParseRecognized( null ) );

			DateTime before = DateTime.Now;
			// The plate is trimmed. An unreadable TimeStamp gives the current time, an unknown
			// direction gives Undefined, and a missing Passage gives None.
			LPREventInfo info = AutoMarshalEventPostParser.ParseInfo( Post( "Plate= K001KK ", "TimeStamp=yesterday", "Direction=sideways" ) );
			Assert.Equal( "K001KK", info.Plate );
			Assert.InRange( info.Time, before, DateTime.Now );
			Assert.Equal( LPRMovementDirection.Undefined, info.Direction );
			Assert.Equal( LPRPassage.None, info.Passage );
			Assert.Throws<ArgumentNullException>( () => AutoMarshalEventPostParser.ParseInfo( null ) );
		}

		[Fact]
		public void UserPlatesAreNormalisedToLatinCapitalsWithoutSeparators()
		{
			// Spaces and the hyphen are removed, and the Cyrillic а, в and с become the Latin
			// capitals A, B and C.
			Assert.Equal( "A123BC77", LPRCameraModule.PrepareUserPlateForSaving( "а 123 вс-77" ) );
			Assert.Equal( "A123BC77", WNRCameraModule.PrepareUserPlateForSaving( "а 123 вс-77" ) );
			// The WNR form keeps the '*' character.
			Assert.Equal( "A*1", WNRCameraModule.PrepareUserPlateForSaving( "a*1" ) );
			// Null stays null and an empty string stays empty.
			Assert.Null( LPRCameraModule.PrepareUserPlateForSaving( null ) );
			Assert.Equal( "", WNRCameraModule.PrepareUserPlateForSaving( "" ) );
		}

		[Fact]
		public void DisplayedPlateBreaksBetweenLettersAndDigitsByCountryStencil()
		{
			// The stencil is matched regardless of case. "BY" puts a hyphen before the last digit,
			// and a null stencil still splits letters from digits.
			Assert.Equal( "A 123 BC 777", LPREventInfo.PreparePlate( "A123BC777", "ru" ) );
			Assert.Equal( "1234 AB-7", LPREventInfo.PreparePlate( "1234AB7", "BY" ) );
			Assert.Equal( "AB 1234567", LPREventInfo.PreparePlate( "AB1234567", "DE" ) );
			Assert.Equal( "ABC 123", LPREventInfo.PreparePlate( "ABC123", null ) );
			// A null plate gives an empty string. The WNR formatter returns "A123" unchanged.
			Assert.Equal( "", LPREventInfo.PreparePlate( null, "RU" ) );
			Assert.Equal( "A123", WNREventInfo.PreparePlate( "A123", "RU" ) );
		}
	}
}
