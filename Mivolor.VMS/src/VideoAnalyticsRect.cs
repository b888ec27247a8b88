/*
 * Records a rectangle detected on a camera at a given time, with its event type and a hash. The
 * motion constructor takes the rectangle and hash from a CameraMotionRect and sets the type to
 * Motion. The general constructor takes the type and rectangle directly and sets the hash to 0.
 */
using System;
using System.Drawing;

namespace Mivolor.VMS
{
	[Serializable]
	public class VideoAnalyticsRect
	{
		/// <summary>
		/// Public fields with no validation. The parameterless constructor leaves them all at their
		/// default values.
		/// </summary>
		public Guid             CameraID;
		public DateTime         Time;
		public CameraEventType  EventType;
		public RectangleF       Rect;
		public UInt64           Hash;

		public VideoAnalyticsRect()
		{ }

		public VideoAnalyticsRect(Guid             cameraId, 
								  DateTime         time, 
								  CameraMotionRect motionRect)
		{
			CameraID  = cameraId;
			Time      = time;
			EventType = CameraEventType.Motion;
			Rect      = motionRect.Rect;
			Hash      = motionRect.Hash;
		}

		public VideoAnalyticsRect(Guid             cameraId, 
								  DateTime         time, 
								  CameraEventType  eventType,
								  RectangleF       rect)
		{
			CameraID  = cameraId;
			Time      = time;
			EventType = eventType;
			Rect      = rect;
			// Only motion rectangles carry a hash; rectangles from other events always have 0.
			Hash      = 0;
		}
	}
}
