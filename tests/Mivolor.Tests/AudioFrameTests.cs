/*
 * Checks the AAC and PCM frame helpers. SplitFrameData cuts a buffer of back-to-back ADTS frames
 * into their payloads. It keeps data without an ADTS sync word whole, and it stops at a frame
 * whose declared length does not fit. The profile and bits-per-sample accessors reject frames of
 * the other format. Adts builds each test frame so that payload sizes and header lengths are known
 * exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	public class AudioFrameTests
	{
		// An ADTS frame: 7-byte header without CRC (protection_absent = 1) or 9 bytes with it.
		private static byte[] Adts( byte[] payload, bool withCrc, int? lengthOverride = null )
		{
			int headerLength = withCrc ? 9 : 7;
			// lengthOverride lets a test write a frame length that disagrees with the real byte
			// count; without it the length covers the header plus the payload.
			int frameLength = lengthOverride ?? headerLength + payload.Length;
			var header = new byte[ headerLength ];
			header[ 0 ] = 0xFF;
			header[ 1 ] = (byte)( withCrc ? 0xF0 : 0xF1 );
			header[ 2 ] = 0x50;
			// The 13-bit frame length is spread over three bytes: bits 11–12 go in the low two
			// bits here, bits 3–10 in byte 4, and bits 0–2 in the top of byte 5. For 20 bytes
			// without CRC the length is 27, which gives 0x80, 0x03 and 0x7F.
			header[ 3 ] = (byte)( 0x80 | ( ( frameLength >> 11 ) & 0x03 ) );
			header[ 4 ] = (byte)( ( frameLength >> 3 ) & 0xFF );
			header[ 5 ] = (byte)( ( ( frameLength & 0x07 ) << 5 ) | 0x1F );
			header[ 6 ] = 0xFC;
			return header.Concat( payload ).ToArray();
		}

		[Fact]
		public void AacFrameSplitsIntoPayloadsOfItsAdtsFrames()
		{
			var first = Enumerable.Range( 1, 20 ).Select( i => (byte)i ).ToArray();
			var second = Enumerable.Range( 100, 300 ).Select( i => (byte)i ).ToArray();
			// Frames of 27 and 309 bytes follow each other, then three bytes that start like a
			// header but are too short to be one, so only the two payloads come out.
			var frame = new AudioFrame { Format = AudioFrameFormat.AAC, Data = Adts( first, false ).Concat( Adts( second, true ) ).Concat( new byte[] { 0xFF, 0xF1, 0 } ).ToArray() };

			List<byte[]> chunks = AACFrameHelper.SplitFrameData( frame.Data );

			Assert.Equal( 2, chunks.Count );
			Assert.Equal( first, chunks[ 0 ] );
			Assert.Equal( second, chunks[ 1 ] );
		}

		[Fact]
		public void SplitKeepsNonAdtsDataWholeAndStopsAtBadLength()
		{
			// After 0xFF, the byte 0xE1 lacks the four high set bits that an ADTS sync word needs,
			// so the whole array comes back as the very same instance.
			var raw = new byte[] { 0xFF, 0xE1, 1, 2, 3, 4, 5, 6, 7, 8 };
			Assert.Same( raw, Assert.Single( AACFrameHelper.SplitFrameData( raw ) ) );
			Assert.Single( AACFrameHelper.SplitFrameData( new byte[] { 0xFF } ) );

			var good = new byte[] { 9, 8, 7 };
			// This frame claims 500 bytes but only 17 follow, so only the good frame before it is
			// returned. The next one claims 8 bytes, less than its own 9-byte CRC header, and
			// yields nothing.
			var tooLong = Adts( new byte[ 10 ], false, 500 );
			var tooShort = Adts( new byte[ 10 ], true, 8 );
			Assert.Equal( good, Assert.Single( AACFrameHelper.SplitFrameData( Adts( good, false ).Concat( tooLong ).ToArray() ) ) );
			Assert.Empty( AACFrameHelper.SplitFrameData( tooShort ) );
			Assert.Throws<ArgumentNullException>( () => AACFrameHelper.SplitFrameData( null ) );
		}

		[Fact]
		public void FormatSpecificParamIsGuardedByFormat()
		{
			var pcm = new AudioFrame { Format = AudioFrameFormat.PCM };
			// A PCM frame has no AAC profile and an AAC frame has no bits per sample, so both
			// getters and setters throw for the wrong format before touching the frame.
			Assert.Throws<ArgumentOutOfRangeException>( () => AACFrameHelper.GetProfileNumber( pcm ) );
			Assert.Throws<ArgumentOutOfRangeException>( () => AACFrameHelper.SetProfileNumber( pcm, 2 ) );
			var aac = new AudioFrame { Format = AudioFrameFormat.AAC };
			Assert.Throws<ArgumentOutOfRangeException>( () => PCMFrameHelper.GetBitsPerSample( aac ) );
			Assert.Throws<ArgumentOutOfRangeException>( () => PCMFrameHelper.SetBitsPerSample( aac, 16 ) );
			Assert.Throws<ArgumentNullException>( () => AACFrameHelper.GetProfileNumber( null ) );
			Assert.Throws<ArgumentNullException>( () => PCMFrameHelper.GetBitsPerSample( null ) );
		}
	}
}
