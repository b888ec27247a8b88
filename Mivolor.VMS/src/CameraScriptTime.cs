/*
 * Holds one line of a script graph's weekly schedule: a time-of-day window and a set of week days.
 * Matches decides whether an event time falls within any line of a schedule, and the copy
 * constructor backs Clone.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    //расписание работы графа
    [Serializable]
    public class CameraScriptTime : ICloneable
    {
        public TimeSpan StartTime { get; set; }
        public TimeSpan EndTime { get; set; }
        public WeekDays Days { get; set; }

        #region Constructor

        public CameraScriptTime()
        {
            // A new line covers every day, and with both times left at zero its window spans the
            // whole day (see the equal-times case in Matches).
            Days = WeekDays.All;
        }

        protected CameraScriptTime(CameraScriptTime time)
        {
            if (time == null)
                throw new ArgumentNullException();

            StartTime = time.StartTime;
            EndTime = time.EndTime;
            Days = time.Days;
        }

        #endregion

        #region Object members

        public override bool Equals(object obj)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(this, obj))
                return true;
            // If one is null, but not both, return false.
            if (obj == null || GetType() != obj.GetType())
                return false;
            // Return true if the fields match:
            CameraScriptTime time = (CameraScriptTime)obj;
            return
                StartTime == time.StartTime &&
                EndTime == time.EndTime &&
                Days == time.Days;
        }
        public override int GetHashCode()
        {
            return StartTime.GetHashCode() ^
                EndTime.GetHashCode() ^
                Days.GetHashCode();
        }

        #endregion

        #region ICloneable Members

        public virtual object Clone()
        {
            return new CameraScriptTime(this);
        }

        #endregion

        //используется при проверке, когда прихлдит событие происходит ли оно в запланированное время
        public static bool Matches(List<CameraScriptTime> lines, DateTime time)
        {
            // A missing or empty schedule places no restriction, so every time matches.
            if (lines == null || lines.Count == 0)
                return true;
            foreach (CameraScriptTime line in lines)
            {
                var weekDay = Kernel.SystemWeekDayToIRS(time.DayOfWeek);
                // The day check uses the event's own weekday, so in a window crossing midnight,
                // 05:00 on Tuesday needs Tuesday in Days, not Monday.
                if (EnumExtension.IsSet(line.Days, weekDay))
                {
                    // Normal window, both bounds inclusive: 09:00 to 18:00 matches 18:00 exactly
                    // but not 18:00:01.
                    if (line.EndTime > line.StartTime)
                    {
                        if (time.TimeOfDay < line.StartTime)
                            continue;
                        if (time.TimeOfDay > line.EndTime)
                            continue;
                    }
                    else if (line.EndTime < line.StartTime)
                        if (time.TimeOfDay > line.EndTime && time.TimeOfDay < line.StartTime)
                            continue;

                    return true;
                }
            }
            return false;
        }
    }
}
