/*
 * Aggregates VAD packets per card and cards per device, then derives one event from that snapshot.
 * VADExDeviceInfo chooses the card to report and the crossing direction, treating the card whose
 * ID equals VADCameraModule.ShutterPseudoCardID specially. Copy constructors clone the lists item
 * by item through CloneAllItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	[Serializable]
	public class VADExCardInfo : ICloneable
	{
		#region Fields
		private List<VADPacket> _packets = new List<VADPacket>();

		public int CardID;
		#endregion Fields

		#region Properties
		public List<VADPacket> Packets
		{
			get { return _packets; }
			set { _packets = value ?? new List<VADPacket>(); }
		}

		public DateTime FirstPacketTime
		{
			// Earliest ReceiveTime among the packets, or DateTime.MinValue when there are none;
			// LastPacketTime falls back the same way, so both match for an empty card.
			get { return (Packets.Count > 0) ? Packets.Min(p => p.ReceiveTime) : DateTime.MinValue; }
		}

		public DateTime LastPacketTime
		{
			get { return (Packets.Count > 0) ? Packets.Max(p => p.ReceiveTime) : DateTime.MinValue; }
		}
		#endregion Properties

		#region Constructors
		public VADExCardInfo()
		{
		}

		public VADExCardInfo(VADExCardInfo cardInfo)
		{
			CardID = cardInfo.CardID;
			Packets = cardInfo.Packets.CloneAllItems();
		}
		#endregion Constructors

		#region ICloneable
		public object Clone()
		{
			return new VADExCardInfo(this);
		}
		#endregion ICloneable
	}

	[Serializable]
	public class VADExDeviceInfo : ICloneable
	{
		#region Fields
		private List<VADExCardInfo> _cards = new List<VADExCardInfo>();

		public Guid DeviceID;
		public DateTime LastCrossTime;
		#endregion Fields

		#region Properties
		public List<VADExCardInfo> Cards
		{
			get { return _cards; }
			set { _cards = value ?? new List<VADExCardInfo>(); }
		}
		#endregion Properties

		#region Constructors
		public VADExDeviceInfo()
		{
		}

		public VADExDeviceInfo(VADExDeviceInfo deviceInfo)
		{
			DeviceID = deviceInfo.DeviceID;
			LastCrossTime = deviceInfo.LastCrossTime;
			Cards = deviceInfo.Cards.CloneAllItems();
		}
		#endregion Constructors

		#region ICloneable
		public object Clone()
		{
			return new VADExDeviceInfo(this);
		}
		#endregion ICloneable

		#region Methods
		public int GetEventCardID()
		{
			// With the shutter card at 5 packets and card 42 at 2, the keys are -1 and 2, so 42 is
			// returned; a lone shutter card is still returned, and 0 comes back when there are no
			// cards or MaxBy yields null.
			if (Cards.Count > 0)
			{
				// Самая многочисленная карта; если карта - затвор, то любая другая карта неё важнее
				VADExCardInfo card = Cards.MaxBy(c => ((c.CardID == VADCameraModule.ShutterPseudoCardID) ? -1 : c.Packets.Count));
				if (card != null)
				{
					return card.CardID;
				}
			}

			return 0;
		}

		/// <summary>
		/// Counts Entrance and Exit packets on the shutter card only; Leave results only when exits
		/// strictly outnumber entrances, so 3 exits against 2 entrances gives Leave, a 2-2 tie
		/// gives Enter, and no shutter card gives Enter.
		/// </summary>
		public VADEventType GetEventCrossType()
		{
			VADExCardInfo shutterCard = Cards.Find(c => (c.CardID == VADCameraModule.ShutterPseudoCardID));

			int eventEnterCount = (shutterCard != null) ? shutterCard.Packets.Count(p => (p.Type == VADPacketType.Entrance)) : 0;
			int eventExitCount = (shutterCard != null) ? shutterCard.Packets.Count(p => (p.Type == VADPacketType.Exit)) : 0;
			return (eventExitCount > eventEnterCount) ? VADEventType.Leave : VADEventType.Enter;
		}
		#endregion Methods
	}

	public static class VADEventTypeExtension
	{
		public static string ToUserString(this VADEventType type)
		{
			return (type == VADEventType.Enter) ? Resources.VADEventType_Enter : Resources.VADEventType_Leave;
		}

		/// <summary>
		/// The first value whose text matches case-insensitively wins; null or unknown text returns
		/// null.
		/// </summary>
		public static VADEventType? FromUserString(string typeString)
		{
			foreach (VADEventType type in Enum.GetValues(typeof(VADEventType)))
			{
				if (type.ToUserString().Equals(typeString, StringComparison.CurrentCultureIgnoreCase))
				{
					return type;
				}
			}

			return null;
		}
	}
}
