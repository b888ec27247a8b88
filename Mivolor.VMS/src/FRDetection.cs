/*
 * Defines an entrance or exit direction with conversion to and from localized display text, a
 * copyable filter of time range and person IDs, and a container for detector output. Every list
 * property in these classes swaps a null assignment for an empty list, so code that reads one
 * after a null assignment gets an empty list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	#region FREntranceType
	public enum FREntranceType
	{
		Entrance,
		Exit
	}
	#endregion

	#region FREntranceTypeExtension
	public static class FREntranceTypeExtension
	{
		/// <summary>
		/// Values outside the two named members, such as (FREntranceType)5, fall to the shared
		/// unknown text.
		/// </summary>
		public static string ToUserString(this FREntranceType type)
		{
			switch (type)
			{
				case FREntranceType.Entrance:
					return Resources.FREntranceType_Entrance;
				case FREntranceType.Exit:
					return Resources.FREntranceType_Exit;
				default:
					return Resources.EnumExtensions_shared_Unknown;
			}
		}

		/// <summary>
		/// Matches against each value's current display text, ignoring case under the current
		/// culture, so the result follows the active UI language; text that matches neither value
		/// yields Entrance.
		/// </summary>
		public static FREntranceType FromUserString(string userString)
		{
			foreach (FREntranceType type in Enum.GetValues(typeof (FREntranceType)))
			{
				if (string.Compare(type.ToUserString(), userString, StringComparison.CurrentCultureIgnoreCase) == 0)
				{
					return type;
				}
			}

			return FREntranceType.Entrance;
		}
	}

	#endregion

	#region FREntraceSearchParams

	[Serializable]
	public class FREntraceSearchParams : ICloneable
	{
		public DateTime TimeFrom { get; set; }
		public DateTime TimeTo { get; set; }
		public List<Guid> PersonIDs
		{
			get { return _personIds; }
			set { _personIds = value ?? new List<Guid>(); }
		}
		/// <summary>
		/// True when no IDs are listed, e.g. after PersonIDs = null, which stores an empty list.
		/// </summary>
		public bool AllPersons { get { return PersonIDs.Count == 0; } }

		private List<Guid> _personIds = new List<Guid>();

		public FREntraceSearchParams()
		{
		}

		/// <summary>
		/// Copy constructor used by Clone; a null source throws ArgumentNullException.
		/// </summary>
		public FREntraceSearchParams(FREntraceSearchParams searchParams)
		{
			if (searchParams == null) throw new ArgumentNullException();
			TimeFrom = searchParams.TimeFrom;
			TimeTo = searchParams.TimeTo;
			PersonIDs = searchParams.PersonIDs.CreateItemsCopy();
		}

		public object Clone()
		{
			return new FREntraceSearchParams(this);
		}

	}

	#endregion

	#region FRDetectorResult

	[Serializable]
	public class FRDetectorResult
	{
		public List<RectangleF> DetectResult
		{
			get { return _detectResult; }
			set { _detectResult = value ?? new List<RectangleF>(); }
		}

		public List<FREventInfo> MatchResult
		{
			get { return _matchResult; }
			set { _matchResult = value ?? new List<FREventInfo>(); }
		}

		public List<FRAnalyticsResult> AnalyticsResult
		{
			get { return _analyticsResult; }
			set { _analyticsResult = value ?? new List<FRAnalyticsResult>(); }
		}

		private List<RectangleF> _detectResult = new List<RectangleF>();
		private List<FREventInfo> _matchResult = new List<FREventInfo>();
		private List<FRAnalyticsResult> _analyticsResult = new List<FRAnalyticsResult>();
	}

	#endregion
}
