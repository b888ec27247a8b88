/*
 * Checks how a VAD device summary picks an event's card and crossing direction, and how the event
 * renders as CSV. Card gives each packet a receive time one second after the previous one,
 * counting from Start. Card 1001, with two CardIsNear packets, is chosen over both 1002 and the
 * shutter pseudo-card, which has more packets. The direction comes from the shutter's packets:
 * Exit, Exit, Entrance, Exit gives Leave, and Exit, Entrance gives Enter. A device without cards
 * gives card 0 and Enter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	public class VADTests
	{
		private static readonly DateTime Start = new DateTime( 2024, 3, 4, 5, 6, 7, 890 );

		private static VADExCardInfo Card( int cardId, params VADPacketType[] packets ) => new VADExCardInfo
		{
			CardID = cardId,
			Packets = packets.Select( ( type, i ) => new VADPacket { CardID = cardId, Type = type, ReceiveTime = Start.AddSeconds( i ) } ).ToList(),
		};

		[Fact]
		public void CrossingEventTakesTheMostSeenCardAndTheShutterDirection()
		{
			var device = new VADExDeviceInfo
			{
				DeviceID = Guid.NewGuid(),
				Cards = new List<VADExCardInfo>
				{
					Card( VADCameraModule.ShutterPseudoCardID, VADPacketType.Exit, VADPacketType.Exit, VADPacketType.Entrance, VADPacketType.Exit ),
					Card( 1001, VADPacketType.CardIsNear, VADPacketType.CardIsNear ),
					Card( 1002, VADPacketType.CardIsNear ),
				},
			};

			var info = new VADEventInfo { DeviceID = device.DeviceID, Time = Start, CardID = device.GetEventCardID(), Type = device.GetEventCrossType(), DeviceInfo = device };

			Assert.Equal( 1001, info.CardID );
			Assert.Equal( VADEventType.Leave, info.Type );
			// The time is written with milliseconds, in the order CardID, RealTime, Type.
			Assert.Equal( "CardID=1001;RealTime=2024-03-04T05:06:07.890;Type=Leave", info.GetCsvDescription() );
		}

		[Fact]
		public void CardAndDirectionFallBackWithoutDecidingPackets()
		{
			Assert.Equal( 0, new VADExDeviceInfo().GetEventCardID() );
			Assert.Equal( VADEventType.Enter, new VADExDeviceInfo().GetEventCrossType() );

			var shutterOnly = new VADExDeviceInfo { Cards = { Card( VADCameraModule.ShutterPseudoCardID, VADPacketType.Exit, VADPacketType.Entrance ) } };
			// With only the shutter card present, its own ID is returned.
			Assert.Equal( VADCameraModule.ShutterPseudoCardID, shutterOnly.GetEventCardID() );
			Assert.Equal( VADEventType.Enter, shutterOnly.GetEventCrossType() );
		}
	}
}
