/*
 * Defines the data kinds and time scales of camera test reports, with extension methods that turn
 * each value into localized resource text and back. FromUserString runs each defined value through
 * ToUserString and returns the first whose text matches, so the reverse mapping always follows
 * whatever the resources hold.
 */
using System;

namespace Mivolor.VMS
{
	public enum CameraTestDataType
	{
		ConnectionErrors,
		PacketLoss,
		Bitrate
	}

	public enum CameraTestReportScale
	{
		Minute,
		Hour,
		Day,
		Week,
		Month
	}

	public static class CameraTestDataTypeExtension
	{
		public static string ToUserString(this CameraTestDataType type)
		{
			switch (type)
			{
				case CameraTestDataType.ConnectionErrors: return Properties.Resources.CameraTestDataType_ConnectionErrors;
				case CameraTestDataType.PacketLoss: return Properties.Resources.CameraTestDataType_PacketLoss;
				case CameraTestDataType.Bitrate: return Properties.Resources.CameraTestDataType_Bitrate;
			};

			// Values not listed show the shared unknown text.
			return Properties.Resources.EnumExtensions_shared_Unknown;
		}

		/// <summary>
		/// Matching is case-insensitive in the current culture; no match gives ConnectionErrors.
		/// </summary>
		public static CameraTestDataType FromUserString(string userString)
		{
			// Enum.GetValues lists members in ascending numeric order, so if two resource texts
			// are equal the earlier member wins.
			Array values = Enum.GetValues(typeof(CameraTestDataType));
			foreach (CameraTestDataType item in values)
			{
				if (string.Compare(item.ToUserString(), userString, StringComparison.CurrentCultureIgnoreCase) == 0)
					return item;
			}

			// Every defined member has its own case above, so the unknown text never matches and
			// also lands on this fallback.
			return CameraTestDataType.ConnectionErrors;
		}
	}

	public static class CameraTestReportScaleExtension
	{
		public static string ToUserString(this CameraTestReportScale type)
		{
			switch (type)
			{
				case CameraTestReportScale.Minute: return Properties.Resources.CameraTestReportScale_Minute;
				case CameraTestReportScale.Hour: return Properties.Resources.CameraTestReportScale_Hour;
				case CameraTestReportScale.Day: return Properties.Resources.CameraTestReportScale_Day;
				case CameraTestReportScale.Week: return Properties.Resources.CameraTestReportScale_Week;
				case CameraTestReportScale.Month: return Properties.Resources.CameraTestReportScale_Month;
			}

			// Reached only for numbers outside the five members, e.g. (CameraTestReportScale)7.
			return Properties.Resources.EnumExtensions_shared_Unknown;
		}

		/// <summary>
		/// No match, including null, gives Minute.
		/// </summary>
		public static CameraTestReportScale FromUserString(string userString)
		{
			Array values = Enum.GetValues(typeof(CameraTestReportScale));
			foreach (CameraTestReportScale item in values)
			{
				if (string.Compare(item.ToUserString(), userString, StringComparison.CurrentCultureIgnoreCase) == 0)
					return item;
			}

			return CameraTestReportScale.Minute;
		}
	}
}
