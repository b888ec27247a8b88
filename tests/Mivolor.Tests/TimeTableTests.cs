/*
 * Checks time-window matching for recording profiles, time-table lines and script time windows,
 * and the bounds of report export periods. With Day, day 5 is a Friday, day 6 a Saturday and day 7
 * a Sunday. The cases show that window ends are inclusive and that a start later than the end
 * wraps past midnight. Report periods end one millisecond before the next period starts.
 */
using System;
using System.Collections.Generic;
using Mivolor.VMS;
using Xunit;

namespace Mivolor.Tests
{
	public class TimeTableTests
	{
		// 2024-01-01 is a Monday.
		private static DateTime Day( int day, int hour, int minute = 0, int second = 0 ) => new DateTime( 2024, 1, day, hour, minute, second );

		[Fact]
		public void RecProfileGivesTheFirstLineCoveringTheTime()
		{
			// Weekends are excluded, so the Saturday-noon call misses this line. It also misses
			// nights and falls through to always, whose default days and times match.
			var workHours = new RecProfileLine { Days = WeekDays.All & ~( WeekDays.Saturday | WeekDays.Sunday ), StartTime = TimeSpan.FromHours( 8 ), EndTime = TimeSpan.FromHours( 18 ), Type = RecProfileWriteType.Constant };
			// With Days unset, this line still matched on Monday and on Sunday in the calls below.
			var nights = new RecProfileLine { StartTime = TimeSpan.FromHours( 22 ), EndTime = TimeSpan.FromHours( 6 ), Type = RecProfileWriteType.Motion };
			var always = new RecProfileLine { Type = RecProfileWriteType.Demand };
			var profile = new RecProfile { Lines = new List<RecProfileLine> { workHours, nights, always } };

			Assert.Same( workHours, profile.GetActualLine( Day( 1, 12 ) ) );
			Assert.Same( workHours, profile.GetActualLine( Day( 5, 18 ) ) );
			Assert.Same( nights, profile.GetActualLine( Day( 1, 23 ) ) );
			Assert.Same( nights, profile.GetActualLine( Day( 7, 3 ) ) );
			Assert.Same( always, profile.GetActualLine( Day( 6, 12 ) ) );
			// Without a matching line the result is null, not a fallback line.
			Assert.Null( new RecProfile { Lines = new List<RecProfileLine> { workHours } }.GetActualLine( Day( 6, 12 ) ) );
		}

		[Fact]
		public void TimeTableAndScriptTimeWindowsMatchTheSameWay()
		{
			// In these cases 18:00 matches and 18:00:01 does not. The 22–6 window matches 05:00
			// and 22:00 but not noon, and the equal 10–10 window matches Sunday at 23:59, so it
			// covers the whole day.
			var cases = new (int start, int end, WeekDays days, DateTime time, bool expected)[]
			{
				( 8, 18, WeekDays.Monday, Day( 1, 8 ), true ),
				( 8, 18, WeekDays.Monday, Day( 1, 18 ), true ),
				( 8, 18, WeekDays.Monday, Day( 1, 7, 59 ), false ),
				( 8, 18, WeekDays.Monday, Day( 1, 18, 0, 1 ), false ),
				( 8, 18, WeekDays.Monday, Day( 2, 12 ), false ),
				( 22, 6, WeekDays.Monday, Day( 1, 5 ), true ),
				( 22, 6, WeekDays.Monday, Day( 1, 22 ), true ),
				( 22, 6, WeekDays.Monday, Day( 1, 12 ), false ),
				( 10, 10, WeekDays.Sunday, Day( 7, 23, 59 ), true ),
			};

			foreach( var c in cases )
			{
				var line = new TimeTableLine { StartTime = TimeSpan.FromHours( c.start ), EndTime = TimeSpan.FromHours( c.end ), Days = c.days };
				var scriptTime = new CameraScriptTime { StartTime = line.StartTime, EndTime = line.EndTime, Days = c.days };
				// Both classes must give the same answer for every case.
				Assert.True( c.expected == TimeTableLine.Matches( new List<TimeTableLine> { line }, c.time ), $"TimeTableLine {c}" );
				Assert.True( c.expected == CameraScriptTime.Matches( new List<CameraScriptTime> { scriptTime }, c.time ), $"CameraScriptTime {c}" );
			}

			var missed = new TimeTableLine { StartTime = TimeSpan.FromHours( 1 ), EndTime = TimeSpan.FromHours( 2 ) };
			// The 1–2 line misses noon but the default line matches, so one matching line is
			// enough. A null or empty list matches any time.
			Assert.True( TimeTableLine.Matches( new List<TimeTableLine> { missed, new TimeTableLine() }, Day( 3, 12 ) ) );
			Assert.True( TimeTableLine.Matches( null, Day( 3, 12 ) ) );
			Assert.True( CameraScriptTime.Matches( new List<CameraScriptTime>(), Day( 3, 12 ) ) );
		}

		[Fact]
		public void ReportPeriodsCoverWholeDaysWeeksAndMonths()
		{
			DateTime today = DateTime.Today;
			TimeSpan lastMs = TimeSpan.FromMilliseconds( 1 );

			// If today is Friday the 10th, the Yesterday period runs from Thursday 00:00 to
			// 23:59:59.999.
			Assert.Equal( Tuple.Create( today, today.AddDays( 1 ) - lastMs ), ReportExportPeriod.Today.ToTimePeriod() );
			Assert.Equal( Tuple.Create( today.AddDays( -1 ), today - lastMs ), ReportExportPeriod.Yesterday.ToTimePeriod() );

			var hour = ReportExportPeriod.Hour.ToTimePeriod();
			Assert.InRange( ( hour.Item2 - hour.Item1 ).TotalMinutes, 60, 61 );

			var week = ReportExportPeriod.PreviousWeek.ToTimePeriod();
			Assert.Equal( DayOfWeek.Monday, week.Item1.DayOfWeek );
			Assert.Equal( TimeSpan.FromDays( 7 ) - lastMs, week.Item2 - week.Item1 );
			// The previous week starts on a Monday 7 to 13 days before today. If today is
			// Wednesday, it starts nine days earlier.
			Assert.InRange( ( today - week.Item1 ).TotalDays, 7, 13 );

			var month = ReportExportPeriod.PreviousMonth.ToTimePeriod();
			var monthStart = new DateTime( today.Year, today.Month, 1 );
			// If today is in March, the previous month runs from 1 February to 1 March minus 1 ms.
			Assert.Equal( Tuple.Create( monthStart.AddMonths( -1 ), monthStart - lastMs ), month );
		}
	}
}
