using System;
using System.Linq;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	/// <summary>
	/// L15: frames queued for a client skip dependent frames on overflow; reference frames share one
	/// pooled buffer between the caller and the queue, which goes back to the pool with the last
	/// reference.
	/// </summary>
	public class FrameBufferTests
	{
		// Large enough for the shared pool, and a size the other tests do not rent.
		private const int PooledLength = 600000;
		private static readonly DateTime Start = new DateTime( 2026, 12, 14, 10, 0, 0 );

		private static Frame NewFrame( VideoFrameType type, int second ) =>
			new Frame { Type = type, Format = VideoFrameFormat.H264, Time = Start.AddSeconds( second ), Data = new byte[ 8 ] };

		private static RefFullFrame NewRefFrame( VideoFrameType type, int second, int length = 16 ) =>
			new RefFullFrame( length ) { Type = type, Format = VideoFrameFormat.H264, Time = Start.AddSeconds( second ) };

		[Fact]
		public void FrameSkipperDropsDependentFramesUntilTheNextKeyFrame()
		{
			var skipper = new FrameSkipper();
			skipper.PushFrame( NewFrame( VideoFrameType.P, 0 ) );
			Assert.True( skipper.IsEmpty );

			skipper.PushFrame( NewFrame( VideoFrameType.I, 1 ) );
			skipper.PushFrame( NewFrame( VideoFrameType.P, 2 ) );
			skipper.PushFrame( NewFrame( VideoFrameType.P, 3 ) );
			Assert.Equal( 3, skipper.Length );
			Assert.Equal( Start.AddSeconds( 1 ), skipper.GetStartTime() );
			Assert.Equal( Start.AddSeconds( 3 ), skipper.GetEndTime() );
			Assert.Equal( VideoFrameType.I, skipper.PopFrame().Type );

			// A key frame replaces what is queued.
			skipper.PushFrame( NewFrame( VideoFrameType.I, 4 ) );
			Assert.Equal( 1, skipper.Length );

			// At 100 frames the queue is full; dependent frames are dropped until a key frame.
			for( int i = 0; i < 101; i++ )
				skipper.PushFrame( NewFrame( VideoFrameType.P, 5 + i ) );
			Assert.Equal( 100, skipper.Length );
			skipper.PopFrame();
			skipper.PushFrame( NewFrame( VideoFrameType.P, 200 ) );
			Assert.Equal( 99, skipper.Length );
			skipper.PushFrame( NewFrame( VideoFrameType.I, 201 ) );
			Assert.True( skipper.IsFirstFrameEssential );

			skipper.Close();
			skipper.PushFrame( NewFrame( VideoFrameType.P, 202 ) );
			Assert.True( skipper.IsEmpty );
		}

		[Fact]
		public void QueuedCopiesShareTheBufferUntilTheLastReferenceIsGone()
		{
			using( var skipper = new RefFrameSkipper( RefFrameSkipper.Mode.Cache ) )
			{
				var key = NewRefFrame( VideoFrameType.I, 1, PooledLength );
				var data = key.GetData();
				skipper.CopyAndPushFrame( key );
				key.Dispose();

				using( var other = NewRefFrame( VideoFrameType.P, 2, PooledLength ) )
					Assert.NotSame( data, other.GetData() );

				var queued = skipper.PopFrame();
				Assert.Same( data, queued.GetData() );
				Assert.Equal( PooledLength, queued.GetLength() );
				Assert.Equal( Start.AddSeconds( 1 ), queued.Time );
				Assert.True( queued.IsEssential );
				queued.Dispose();

				using( var next = NewRefFrame( VideoFrameType.P, 3, PooledLength ) )
					Assert.Same( data, next.GetData() );
			}
		}

		[Fact]
		public void SkipModesFlushOrCapTheQueue()
		{
			using( var skipper = new RefFrameSkipper( RefFrameSkipper.Mode.SkipFrames ) )
			{
				skipper.PushFrameWithoutCoping( NewRefFrame( VideoFrameType.P, 0 ) );
				skipper.PushFrameWithoutCoping( NewRefFrame( VideoFrameType.I, 1 ) );
				skipper.PushFrameWithoutCoping( NewRefFrame( VideoFrameType.P, 2 ) );
				skipper.PushFrameWithoutCoping( NewRefFrame( VideoFrameType.I, 3 ) );
				// The first dependent frame and the older group are counted as skipped.
				Assert.Equal( 3, skipper.GetSkippedSinceLastPopCount() );
				using( var frames = skipper.PopFrames( 10 ) )
					Assert.Equal( new[] { Start.AddSeconds( 3 ) }, frames.Frames.Select( f => f.Time ) );
				Assert.Equal( 0, skipper.GetSkippedSinceLastPopCount() );
			}

			var cap = Math.Min( GlobalAppFlags.FrameSkipperSmallCacheSize, 100 );
			using( var skipper = new RefFrameSkipper( RefFrameSkipper.Mode.SmallCache ) )
			{
				for( int i = 0; i <= cap; i++ )
					skipper.PushFrameWithoutCoping( NewRefFrame( i == 0 ? VideoFrameType.I : VideoFrameType.P, i ) );
				Assert.Equal( cap, skipper.Length );
				Assert.Equal( 1, skipper.GetSkippedSinceLastPopCount() );
				// After a drop, dependent frames wait for a key frame even when there is room.
				skipper.PopFrame().Dispose();
				skipper.PushFrameWithoutCoping( NewRefFrame( VideoFrameType.P, 500 ) );
				Assert.Equal( cap - 1, skipper.Length );
				skipper.PushFrameWithoutCoping( NewRefFrame( VideoFrameType.I, 501 ) );
				Assert.Equal( Start.AddSeconds( 501 ), skipper.GetEndTime() );
			}
		}

		[Fact]
		public void ReferenceFramesConvertAndTellWhereSequencesStart()
		{
			var frame = new Frame { Type = VideoFrameType.I, Format = VideoFrameFormat.H264, Time = Start, Data = new byte[] { 0, 0, 0, 1, 0x67 },
				CameraID = Guid.NewGuid(), IsMotion = true, Speed = 2 };
			using( var reference = new RefFullFrame( frame ) )
			{
				var back = reference.ToCompatibleFullFrame();
				Assert.Equal( frame.Data, back.Data );
				Assert.NotSame( frame.Data, back.Data );
				Assert.Equal( new object[] { frame.CameraID, true, 2.0, Start, VideoFrameType.I }, new object[] { back.CameraID, back.IsMotion, back.Speed, back.Time, back.Type } );
				Assert.True( reference.CanInitializeSequence );
			}

			// An MPEG-4 key frame starts a sequence only with its header; a dependent frame never.
			Assert.True( new RefVideoFrame( new byte[] { 0, 0, 1, 0xb0, 1 } ) { Type = VideoFrameType.I, Format = VideoFrameFormat.Mpeg4 }.CanInitializeSequence );
			Assert.False( new RefVideoFrame( new byte[] { 0, 0, 1, 0xb6, 1 } ) { Type = VideoFrameType.I, Format = VideoFrameFormat.Mpeg4 }.CanInitializeSequence );
			Assert.False( new RefVideoFrame( new byte[] { 0, 0, 0, 1, 0x41 } ) { Type = VideoFrameType.P, Format = VideoFrameFormat.H264 }.CanInitializeSequence );
			Assert.True( new RefVideoFrame( new byte[ 0 ] ) { Format = VideoFrameFormat.Sync }.CanInitializeSequence );
		}
	}
}
