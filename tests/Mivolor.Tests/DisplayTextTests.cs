/*
 * Checks that enum values turn into user text from the resources and back again, and that unknown
 * text and values fall back to fixed results. Also checks that FallbackCultureInfo inserts its
 * fallback cultures between the culture's own parent and the invariant culture.
 */
using System;
using System.Globalization;
using Mivolor.VMS;
using Mivolor.VMS.Properties;
using Xunit;

namespace Mivolor.Tests
{
	public class DisplayTextTests
	{
		[Fact]
		public void EnumTextRoundTripsThroughResourcesAndEventsDescribeThemselves()
		{
			foreach( ScheduleRepeatType type in Enum.GetValues( typeof( ScheduleRepeatType ) ) )
			{
				string text = type.ToUserString();
				Assert.False( string.IsNullOrEmpty( text ) );
				Assert.Equal( type, ScheduleRepeatTypeExtension.FromUserString( text ) );
				// Mapping text back to a value ignores case.
				Assert.Equal( type, ScheduleRepeatTypeExtension.FromUserString( text.ToUpper() ) );
			}
			Assert.Equal( Resources.ScheduleRepeatType_ByWeeks, ScheduleRepeatType.ByWeeks.ToUserString() );
			// Unknown text gives None for this enum, External for camera event types and null for
			// VAD event types.
			Assert.Equal( ScheduleRepeatType.None, ScheduleRepeatTypeExtension.FromUserString( "no such text" ) );

			var vad = new VADEventInfo { CardID = 17, Type = VADEventType.Leave };
			Assert.Equal( Resources.VADEventType_Leave, vad.GetShortUserDescription() );
			// The long description formats the card number into the resource template.
			Assert.Equal( string.Format( Resources.VADEventInfo_LongDescX1, 17 ), vad.GetLongUserDescription() );
			Assert.Contains( "17", vad.GetLongUserDescription() );
			Assert.Equal( VADEventType.Leave, VADEventTypeExtension.FromUserString( vad.GetShortUserDescription() ) );
			Assert.Null( VADEventTypeExtension.FromUserString( "no such text" ) );
		}

		[Fact]
		public void EventTypeTextMapsBackAndUnknownTextFallsBack()
		{
			Assert.Equal( CameraEventType.LPR, CameraEventTypeExtension.FromUserString( CameraEventType.LPR.ToUserString() ) );
			Assert.Equal( CameraEventType.External, CameraEventTypeExtension.FromUserString( "no such text" ) );
			// A value that the text lookup does not know is shown as a question mark.
			Assert.Equal( "?", ( (CameraEventType)250 ).ToUserString() );
			Assert.Equal( ImageRotation.Degree270, ImageRotationExtension.FromUserString( ImageRotation.Degree270.ToUserString() ) );
		}
	}

	public class FallbackCultureTests
	{
		[Fact]
		public void FallbackCultureChainsToItsFallbacksBeforeTheInvariantCulture()
		{
			var culture = new FallbackCultureInfo( "es-ES", "en" );

			// es-ES falls back first to its neutral es, then to en, and only then to the invariant
			// culture; with no fallback given, es-MX still reaches es.
			Assert.Equal( "es", culture.Parent.Name );
			Assert.Equal( "en", culture.Parent.Parent.Name );
			Assert.Equal( CultureInfo.InvariantCulture, culture.Parent.Parent.Parent );
			Assert.Equal( "es", new FallbackCultureInfo( "es-MX" ).Parent.Name );
		}
	}
}
