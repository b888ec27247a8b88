using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    /// <summary>
    /// One weekly schedule window: a time-of-day span applied on the selected weekdays.
    /// </summary>
    [Serializable]
    public class TimeTableLine : ICloneable
    {
        public TimeSpan     StartTime { get; set; }
        public TimeSpan     EndTime   { get; set; }
        public WeekDays     Days      { get; set; }
        /// <summary>
        /// Zero start and end on all days means the whole day every day, because Matches treats
        /// equal bounds as unbounded.
        /// </summary>
        public bool         IsDefault => StartTime == TimeSpan.Zero && EndTime == TimeSpan.Zero && Days == WeekDays.All;

        public TimeTableLine()
        {
            Days = WeekDays.All;
        }

        public TimeTableLine(TimeTableLine line)
        {
            if (line == null)
                throw new ArgumentNullException();

            StartTime = line.StartTime;
            EndTime   = line.EndTime;
            Days      = line.Days;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            if (obj == null || GetType() != obj.GetType())
                return false;

            TimeTableLine line = (TimeTableLine) obj;

            return StartTime == line.StartTime && EndTime == line.EndTime && Days == line.Days;
        }

        public override int GetHashCode()
        {
            return StartTime.GetHashCode() ^ EndTime.GetHashCode() ^ Days.GetHashCode();
        }

        public virtual object Clone()
        {
            return new TimeTableLine(this);
        }

        public string GetUserDescription()
        {
            return $"{Kernel.GetTimePeriodString(StartTime, EndTime)}, {Days.ToShortUserString()}";
        }

        /// <summary>
        /// An empty or null list means no restriction and matches any time. Otherwise the first
        /// line whose day and window both fit matches.
        /// </summary>
        public static bool Matches(List<TimeTableLine> lines, DateTime time)
        {
            if (lines == null || lines.Count == 0)
                return true;

            foreach (TimeTableLine line in lines)
            {
                var isTodaysDay = Kernel.SystemWeekDayToIRS(time.DayOfWeek);

                if (line.Days.IsSet(isTodaysDay))
                {
                    // Normal window, with both ends inclusive.
                    if (line.EndTime > line.StartTime)
                    {
                        if (time.TimeOfDay < line.StartTime)
                            continue;

                        if (time.TimeOfDay > line.EndTime)
                            continue;
                    }
                    else if (line.EndTime < line.StartTime)
                    {
                        if (time.TimeOfDay > line.EndTime && time.TimeOfDay < line.StartTime)
                            continue;
                    }

                    // Equal start and end falls through to here, so the line covers the whole day.
                    return true;
                }
            }

            return false;
        }
    }
}
