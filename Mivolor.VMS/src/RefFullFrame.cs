/*
 * Extends the reference-counted video frame with a camera id, recording and motion flags, a
 * playback speed and attached audio frames. It also converts to and from the array-based Frame
 * type. Reference copies share the video bytes but copy this metadata. ToCompatibleFullFrame
 * copies the valid bytes into a fresh array.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	public sealed class RefFullFrame : RefVideoFrame, IFullFrame
	{
		#region ================== PUBLIC ==================

		public Guid CameraID { get; set; }

		public bool IsWriting { get; set; }

		public bool IsMotion { get; set; }

		public double Speed
		{
			get { return _speed; }
			// Speed goes through LimitToRange with bounds 0.2 and 64. The field starts at 1.
			set { _speed = value.LimitToRange(0.2, 64); }
		}

		public List<AudioFrame> AudioFrames
		{
			get { return _audioFrames; }
			// A null assignment becomes an empty list, so AudioFrames is never null.
			set { _audioFrames = value ?? new List<AudioFrame>(); }
		}

		#endregion

		#region ================== PRIVATE ==================

		private List<AudioFrame> _audioFrames = new List<AudioFrame>();
		private double _speed = 1;

		#endregion

		#region ================== PUBLIC ==================

		public RefFullFrame(int length)
			: base(length)
		{
		}

		public RefFullFrame(byte[] data)
			: base(data)
		{
		}

		/// <summary>
		/// A null frame makes the base constructor throw ArgumentNullException before this body
		/// runs. The Frame's data array is wrapped, not copied.
		/// </summary>
		public RefFullFrame(Frame frame)
			: base(frame as VideoFrame)
		{
			this.CameraID = frame.CameraID;
			this.IsWriting = frame.IsWriting;
			this.IsMotion = frame.IsMotion;
			this.Speed = frame.Speed;
			// The copy is a new list holding the same AudioFrame objects as the source.
			this.AudioFrames = new List<AudioFrame>(frame.AudioFrames);
		}

		/// <summary>
		/// Only the video fields and the shared buffer come from the source. The camera id, flags
		/// and audio list keep their defaults.
		/// </summary>
		public RefFullFrame(RefVideoFrame frame, RefFrameSubscriber subscriber)
			: base(frame, subscriber)
		{
		}

		public RefFullFrame(RefVideoFrame frame, RefFrameSubscriber subsciber, Guid cameraId, bool isWriting, bool isMotion, double speed = 1)
			: base(frame, subsciber)
		{
			if (frame == null)
				throw new ArgumentNullException();

			this.CameraID = cameraId;
			this.IsWriting = isWriting;
			this.IsMotion = isMotion;
			this.Speed = speed;

			// A source with no time set is stamped with the current local time.
			if (this.Time == DateTime.MinValue)
				this.Time = DateTime.Now;
		}

		public RefFullFrame(RefFullFrame frame, RefFrameSubscriber subscriber)
			: base(frame, subscriber)
		{
			this.CameraID = frame.CameraID;
			this.IsWriting = frame.IsWriting;
			this.IsMotion = frame.IsMotion;
			// Unlike the Frame constructor, this one gives the copy cloned audio items instead of
			// the same objects.
			this.AudioFrames = frame.AudioFrames.CloneAllItems();
			this.Speed = frame.Speed;
		}

		public Frame ToCompatibleFullFrame()
		{
			var frame = new Frame();
			frame.CameraID = this.CameraID;
			frame.IsWriting = this.IsWriting;
			frame.IsMotion = this.IsMotion;
			frame.AudioFrames = new List<AudioFrame>(this.AudioFrames);
			frame.Speed = this.Speed;

			frame.Format = this.Format;
			frame.Type = this.Type;
			frame.Time = this.Time;

			// Exactly GetLength bytes are copied, because a pooled array may be longer than the
			// data it holds.
			frame.Data = new byte[this.GetLength()];
			Array.Copy(this.GetData(), 0, frame.Data, 0, this.GetLength());

			return frame;
		}

		public override RefBaseFrame CreateReferenceCopy(RefFrameSubscriber subscriber)
		{
			return new RefFullFrame(this, subscriber);
		}

		#endregion
	}
}
