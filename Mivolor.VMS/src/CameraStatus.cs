/*
 * Holds one camera's frame and bitrate figures for reading, writing and sending, its error,
 * writing and motion flags, and its thread and subscriber counts. Clone returns a copy built by
 * the private copy constructor, and Clear resets an instance for reuse.
 */
using System;

namespace Mivolor.VMS
{
	/// <summary>
	/// Определяет статус камеры
	/// </summary>
	[Serializable]
	public sealed class CameraStatus : BaseObject
	{
		public int FpsRead { get; set; }
		public int FpsWrote { get; set; }
		public int FpsSent { get; set; }
		public double KbpsRead { get; set; }
		public double KbpsWrote { get; set; }
		public double KbpsSent { get; set; }
		public bool IsError { get; set; }
		public bool IsWriting { get; set; }
		public bool IsMotion { get; set; }
		public int ReadThreadsCount { get; set; }
		public int SubscriberCount { get; set; }

        public CameraStatus() { }

        /// <summary>
        /// The inherited part is copied by the BaseObject constructor. Every property below must be
        /// listed here, or Clone will drop it.
        /// </summary>
        private CameraStatus(CameraStatus cameraStatus) : base(cameraStatus)
        {
            FpsRead = cameraStatus.FpsRead;
            FpsWrote = cameraStatus.FpsWrote;
            FpsSent = cameraStatus.FpsSent;
            KbpsRead = cameraStatus.KbpsRead;
            KbpsWrote = cameraStatus.KbpsWrote;
            KbpsSent = cameraStatus.KbpsSent;
            IsError = cameraStatus.IsError;
            IsWriting = cameraStatus.IsWriting;
            IsMotion = cameraStatus.IsMotion;
            ReadThreadsCount = cameraStatus.ReadThreadsCount;
            SubscriberCount = cameraStatus.SubscriberCount;
        }

	    public override object Clone()
	    {
		    return new CameraStatus(this);
	    }

        public void Clear()
        {
            // Clear also empties the inherited ID, so a cleared status is tied to no camera until
            // ID is set again.
            ID = Guid.Empty;
            FpsWrote = FpsSent = FpsRead = 0;
            KbpsWrote = KbpsSent = KbpsRead = 0d;
            IsWriting = IsMotion = IsError = false;
            SubscriberCount = ReadThreadsCount = 0;
        }
	}
}
