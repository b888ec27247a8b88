/*
 * Turns a text post of Name=value entries, one per line, into a camera ID, a recognition flag and
 * an LPREventInfo. Every lookup goes through ExtractStringValue, which takes the text after
 * "Name=" up to the next line break and trims it. Values that fail to parse do not throw: the
 * camera ID becomes Guid.Empty, the time becomes the current local time, and the status becomes
 * Recognized. Only ParseInfo rejects a null post.
 */
using System;
using System.Runtime.InteropServices;
using System.Timers;

namespace Mivolor.VMS {
	public static class AutoMarshalEventPostParser
	{
		private enum LPRStatus {Recognized, NotRecognized, Manual }

		private static readonly String DELIMITER = Environment.NewLine;

		/// <summary>
		/// The VideoChannel entry is tried as a Guid first; if that fails, VideoChannelName is
		/// parsed instead, and if both fail TryParse leaves Guid.Empty.
		/// </summary>
		public static Guid ParseCameraId(String postString)
		{
			var cameraId = Guid.Empty;
			var cameraIdString = ExtractStringValue(postString, "VideoChannel");
			var cameraName = ExtractStringValue(postString, "VideoChannelName");
			if (!Guid.TryParse(cameraIdString, out cameraId)) 
				Guid.TryParse(cameraName, out cameraId);
			return cameraId;
		}

		public static Boolean ParseRecognized(String postString)
		{
			// A missing or unknown Status leaves Recognized, so only NotRecognized (any letter
			// case) gives false; Manual counts as recognized.
			return postString != null && ExtractStatus(postString).NotIn(LPRStatus.NotRecognized);
		}

		public static LPREventInfo ParseInfo(String postString)
		{
			if (postString == null)
				throw new ArgumentNullException();
			return new LPREventInfo {
				Time = ExtractTimeStamp(postString), Plate = ExtractStringValue(postString, "Plate"), Stencil = ExtractStringValue(postString, "PlateStencil"), Direction = ExtractDirection(postString),  Passage = ExtractPassage(postString)
			};
		}

		private static DateTime ExtractTimeStamp(String postString)
		{
			var timeString = ExtractStringValue(postString, "TimeStamp");
			DateTime result;
			if (!DateTime.TryParse(timeString, out result))
				result = DateTime.Now;
			return result;
		}

		private static LPRStatus ExtractStatus(String postString)
		{
			var statusString = ExtractStringValue(postString, "Status");
			var result = LPRStatus.Recognized;
			Enum.TryParse(statusString, true, out result);
			return result;
		}

		private static LPRMovementDirection ExtractDirection(String postString)
		{
			var directionString = ExtractStringValue(postString, "Direction");
			var result = LPRMovementDirection.Undefined;
			Enum.TryParse(directionString, true, out result);
			return result;
		}

		private static LPRPassage ExtractPassage(String postString)
		{
			var passageString = ExtractStringValue(postString, "Passage");
			var result = LPRPassage.None;
			Enum.TryParse(passageString, true, out result);
			return result;
		}

		private static String ExtractStringValue(String postString, String valueName)
		{
			// Appending "=" keeps a key from matching a longer key that begins with it, e.g.
			// "Plate=" does not occur inside "PlateStencil=".
			return Kernel.ExtractValueFromString(postString, valueName + "=", DELIMITER).Trim();
		}
	}
}
