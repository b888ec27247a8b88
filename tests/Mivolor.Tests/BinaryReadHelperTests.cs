/*
 * Round-trips a stream of seven wire packets through BinaryReadHelper, once with a BinaryReader
 * and once with an AsyncBinaryReader, and expects identical results. Stream builds the packets in
 * a fixed order, PacketCount reads that many, and AssertPackets dequeues them in the same order,
 * so all three must change together. Each packet is an HTTP-style response header whose
 * Content-Length counts the marker byte and the body that follow it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Mivolor.VMS;
using Mivolor.VMS.AsyncBinaryReaderWriter;
using Mivolor.VMS.CSPE;
using Xunit;

namespace Mivolor.Tests
{
	public class BinaryReadHelperTests
	{
		static readonly Guid CameraId = Guid.NewGuid();
		const int PacketCount = 7;
		static readonly DateTime Time = new DateTime( 2024, 5, 6, 7, 8, 9, DateTimeKind.Utc );

		static byte[] Packet( Constants.Marker marker, Action<BinaryWriter> body )
		{
			var content = new MemoryStream();
			var writer = new BinaryWriter( content );
			writer.Write( (byte)marker );
			body( writer );
			writer.Flush();
			// The length is taken after Flush, so it includes the marker byte written first; a
			// packet with an empty body still has a length of 1.
			byte[] header = Encoding.ASCII.GetBytes( "HTTP/1.1 200 OK\r\nContent-Length: " + content.Length + "\r\n\r\n" );
			return Combine( header, content.ToArray() );
		}

		static byte[] Combine( params byte[][] parts )
		{
			var all = new MemoryStream();
			foreach( byte[] part in parts )
				all.Write( part, 0, part.Length );
			return all.ToArray();
		}

		static void WriteRect( BinaryWriter writer, RectangleF rect )
		{
			writer.Write( rect.X ); writer.Write( rect.Y ); writer.Write( rect.Width ); writer.Write( rect.Height );
		}

		static byte[] AnalyticsPacket()
		{
			// The analytics body is the camera ID, the time and a byte 1. Then come event-type
			// bytes, each followed by its own data (a rectangle for Face, nothing for Sabotage, a
			// rectangle and a 64-bit hash for Motion), and a final 255.
			return Packet( Constants.Marker.Analytics, w =>
			{
				w.Write( CameraId.ToByteArray() );
				w.Write( BitConverter.GetBytes( Time.ToBinary() ) );
				w.Write( (byte)1 );
				w.Write( (byte)CameraEventType.Face );
				WriteRect( w, new RectangleF( 1, 2, 3, 4 ) );
				w.Write( (byte)CameraEventType.Sabotage );
				w.Write( (byte)CameraEventType.Motion );
				WriteRect( w, new RectangleF( 5, 6, 7, 8 ) );
				w.Write( 42UL );
				w.Write( (byte)255 );
			} );
		}

		static byte[] Stream()
		{
			// The error text travels as a UInt16 byte count followed by its UTF-8 bytes.
			byte[] error = Encoding.UTF8.GetBytes( "failure" );
			// The bare header with Content-Length 0 carries no marker byte at all and is expected
			// to come back as a KeepAlive packet.
			return Combine(
				AnalyticsPacket(),
				Packet( Constants.Marker.SerializedData, w => w.Write( Kernel.SerializeObject( "payload" ) ) ),
				Packet( Constants.Marker.Audio, w =>
				{
					// Audio fields in wire order are: format byte, bitrate and sample frequency as
					// Int32, channel count as a byte, time as Int64, the format-specific Int32,
					// then the data with no length prefix, so only the packet length bounds it.
					w.Write( (byte)AudioFrameFormat.AAC ); w.Write( 64000 ); w.Write( 16000 ); w.Write( (byte)1 );
					w.Write( Time.ToBinary() ); w.Write( 2 ); w.Write( new byte[] { 1, 2, 3 } );
				} ),
				Packet( Constants.Marker.Video, w =>
				{
					// Video fields are the camera ID, time, the IsWriting and IsMotion flags,
					// speed as a float, format and frame type bytes, then the data, again
					// unprefixed.
					w.Write( CameraId.ToByteArray() ); w.Write( Time.ToBinary() ); w.Write( true ); w.Write( false ); w.Write( 2f );
					w.Write( (byte)VideoFrameFormat.H264 ); w.Write( (byte)VideoFrameType.P ); w.Write( new byte[] { 9, 8, 7, 6 } );
				} ),
				Packet( Constants.Marker.Error, w => { w.Write( (ushort)error.Length ); w.Write( error ); } ),
				Encoding.ASCII.GetBytes( "HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n" ),
				Packet( Constants.Marker.StreamEnd, w => { } ) );
		}

		static void AssertPackets( Queue<DataPacket> packets )
		{
			Func<DataPacket> next = packets.Dequeue;
			DataPacket analytics = next();
			Assert.Equal( Constants.Marker.Analytics, analytics.Marker );
			// The analytics packet is expected to carry a VideoAnalyticsResult whose face,
			// sabotage and motion entries are rebuilt from the event-type bytes.
			var result = (VideoAnalyticsResult)analytics.Data;
			Assert.Equal( CameraId, result.CameraID );
			Assert.Equal( Time, result.Time );
			Assert.True( result.IsKeyFrame );
			Assert.True( result.IsSabotage );
			Assert.Equal( new RectangleF( 1, 2, 3, 4 ), Assert.Single( result.FaceData ) );
			CameraMotionRect motion = Assert.Single( result.MotionData );
			Assert.Equal( new RectangleF( 5, 6, 7, 8 ), motion.Rect );
			Assert.Equal( 42UL, motion.Hash );

			Assert.Equal( "payload", next().Data );
			var audio = (AudioFrame)next().Data;
			// Boxed values are compared with Equals, so both sides need the same type; the byte
			// channel count is cast to int to meet the literal 1.
			Assert.Equal( new object[] { AudioFrameFormat.AAC, 64000, 16000, 1, Time, 2 },
				new object[] { audio.Format, audio.Bitrate, audio.SampleFrequency, (int)audio.NumberOfChannels, audio.Time, audio.SpecificParam } );
			Assert.Equal( new byte[] { 1, 2, 3 }, audio.Data );
			var video = (Frame)next().Data;
			// Speed was written as the float 2f but is expected as the double 2.0, so the boxed
			// comparison only passes if Speed comes back as a double.
			Assert.Equal( new object[] { CameraId, Time, true, false, 2.0, VideoFrameFormat.H264, VideoFrameType.P },
				new object[] { video.CameraID, video.Time, video.IsWriting, video.IsMotion, video.Speed, video.Format, video.Type } );
			Assert.Equal( new byte[] { 9, 8, 7, 6 }, video.Data );
			DataPacket error = next();
			Assert.Equal( Constants.Marker.Error, error.Marker );
			Assert.Equal( "failure", error.Data );
			Assert.Equal( Constants.Marker.KeepAlive, next().Marker );
			Assert.Equal( Constants.Marker.StreamEnd, next().Marker );
		}

		[Fact]
		public void SyncReadGivesEachPacketAndCameraEventTypesSurviveTheWireByte()
		{
			var reader = new BinaryReader( new MemoryStream( Stream() ) );
			var packets = new Queue<DataPacket>();
			for( int i = 0; i < PacketCount; i++ )
				packets.Enqueue( BinaryReadHelper.ReadPacket( reader, new Version( 9, 9 ), false ) );
			AssertPackets( packets );
		}

		[Fact]
		public async Task AsyncReadGivesTheSameAsSyncAndAShortStreamThrows()
		{
			var reader = new AsyncBinaryReader( new MemoryStream( Stream() ) );
			var packets = new Queue<DataPacket>();
			for( int i = 0; i < PacketCount; i++ )
				packets.Enqueue( await BinaryReadHelper.ReadPacketAsync( reader, new Version( 9, 9 ), false ) );
			AssertPackets( packets );

			// Cutting three bytes leaves the header's Content-Length larger than what follows, so
			// the read runs out of stream.
			byte[] truncated = AnalyticsPacket();
			Array.Resize( ref truncated, truncated.Length - 3 );
			var shortReader = new AsyncBinaryReader( new MemoryStream( truncated ) );
			await Assert.ThrowsAsync<EndOfStreamException>( () => BinaryReadHelper.ReadPacketAsync( shortReader, new Version( 9, 9 ), false ) );
		}
	}
}
