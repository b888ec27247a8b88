/*
 * Holds transport constants: a boundary string, the POST method name, and byte-sized markers that
 * tag each DataPacket, which pairs one marker with an untyped payload.
 */
namespace Mivolor.VMS.CSPE
{
	public static class Constants
	{
		#region Http
		public const string Boundary = "MivolorBoundary";
		public const string HttpMethod = "POST";

		public enum Marker : byte
		{
			Unknown = 0x00,
			Video = 0x01,
			Audio = 0x02,
			Analytics = 0x03,
			Error = 0x04,
			StreamEnd = 0x05,
			KeepAlive = 0x06,
			AutoPause = 0x07,
			QueueRect = 0x08,
			QueueZoneState = 0x09,
			
			HeatmapImage = 0xFB,
			SerializedData = 0xFC,
			FRPeopleAnalytics = 0xFD,
			CounterAnalytics = 0xFE,
			AnalyticsEnd = 0xFF,
		}
		#endregion
	}

	public enum TransportProtocol
	{
		Http,
		Https,
	}

	public struct DataPacket
	{
		public Constants.Marker Marker;
		/// <summary>
		/// Typed as object; Marker is the only field here that tells what kind of payload it holds.
		/// </summary>
		public object Data;
	}
}
