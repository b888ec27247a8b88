/*
 * Adds a video format and frame type to the reference-counted frame. From these it derives the
 * flags that decide whether a frame is essential, can start a decodable sequence, or can be
 * skipped. It also converts to and from VideoFrame, copying the bytes on output.
 */
using System;

namespace Mivolor.VMS
{
	public class RefVideoFrame : RefBaseFrame, IVideoFrame
	{
		#region ================== PUBLIC ==================

		public VideoFrameFormat Format { get; set; }

		public VideoFrameType Type { get; set; }

		public bool IsEssential
		{
			get
			{
				return
					(Type == VideoFrameType.I) ||
					(Format.In(VideoFrameFormat.Jpeg, VideoFrameFormat.Sync));
			}
		}

		public bool CanInitializeSequence
		{
			get
			{
				var length = GetLength();

				// Sync frames qualify regardless of length. Every other format needs at least 4
				// bytes, which keeps the reads of data[0] to data[3] in bounds.
				if (Format == VideoFrameFormat.Sync)
					return true;

				if (length >= 4)
				{
					if (Format == VideoFrameFormat.Jpeg)
						return true;

					if (Type == VideoFrameType.I)
					{
						var data = GetData();

						if (Format == VideoFrameFormat.Mpeg4)
						{
							if (((data[0] == 0) && (data[1] == 0) && (data[2] == 1) && (data[3] == 0xb0)) ||
								((data[0] == 0) && (data[1] == 0) && (data[2] == 1) && (data[3] == 0x01)) ||
								(Kernel.SearchPattern(data, MPEG4_I_INITIALIZER, 0, length) != -1))
							{
								return true;
							}

							return false;
						}
						else
						{
							return true;
						}
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Frames other than Reference frames may be skipped, and so may Jpeg and Sync frames, as in VideoFrame.
		/// </summary>
		public bool CanBeSkipped
		{
			get
			{
				// Jpeg and Sync frames are both essential and skippable, so CanBeSkipped is not
				// simply the opposite of IsEssential.
				return 
					(Type != VideoFrameType.I) ||
					(Format.In(VideoFrameFormat.Jpeg, VideoFrameFormat.Sync));
			}
		}

		#endregion

		#region ================== PRIVATE ==================

		private static readonly byte[] MPEG4_I_INITIALIZER = new byte[] { 0, 0, 1, 0, 0, 0, 1, 0x20 };

		#endregion

		#region ================== PUBLIC ==================

		public RefVideoFrame(int length)
			: base(length)
		{
		}

		public RefVideoFrame(ReusableBuffer buffer, bool useCopy)
			: base(buffer, useCopy)
		{
		}

		public RefVideoFrame(byte[] data)
			: base(data)
		{
		}

		protected RefVideoFrame(RefVideoFrame frame, RefFrameSubscriber subscriber)
			: base(frame, subscriber)
		{
			this.Format = frame.Format;
			this.Type = frame.Type;
			this.Time = frame.Time;
		}

		public RefVideoFrame(VideoFrame frame)
			: base((frame != null) ? frame.Data : null)
		{
			this.Format = frame.Format;
			this.Type = frame.Type;
			this.Time = frame.Time;
		}

		public override RefBaseFrame CreateReferenceCopy(RefFrameSubscriber subsciber)
		{
			return new RefVideoFrame(this, subsciber);
		}

		public VideoFrame ToCompatibleFrame()
		{
			var frame = new VideoFrame();
			frame.Format = this.Format;
			frame.Type = this.Type;
			frame.Time = this.Time;

			// The copy is trimmed to GetLength, so a larger pooled array never leaks stale bytes
			// past the data.
			frame.Data = new byte[this.GetLength()];
			Array.Copy(this.GetData(), 0, frame.Data, 0, this.GetLength());

			return frame;
		}

		#endregion
	}
}
