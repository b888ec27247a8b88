/*
 * Holds the filter for a heatmap report: a camera, a time range, an optional daily time window and
 * the weekdays to include, with WeekDays.All as the default.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class HeatmapReportParams : ICloneable
    {
        public DateTime TimeFrom { get; set; }
        public DateTime TimeTo { get; set; }
        public Guid CameraID { get; set; }
        public TimeSpan? DayStartTime { get; set; }
        public TimeSpan? DayEndTime { get; set; }

        public WeekDays WeekDays
        {
            get
            {
                return this._weekDays;
            }
            set
            {
                this._weekDays = value;
            }
        }

        private WeekDays _weekDays = WeekDays.All;

        public HeatmapReportParams()
        {
        }

        /// <summary>
        /// A null source throws ArgumentNullException. Guid, DateTime and nullable TimeSpan are
        /// value types, so those copies are independent of the source; WeekDays is assigned as it
        /// stands.
        /// </summary>
        public HeatmapReportParams(HeatmapReportParams reportParams)
        {
            if (reportParams == null)
            {
                throw new ArgumentNullException();
            }

            TimeFrom = reportParams.TimeFrom;
            TimeTo = reportParams.TimeTo;
            CameraID = reportParams.CameraID;
            DayStartTime = reportParams.DayStartTime;
            DayEndTime = reportParams.DayEndTime;
            WeekDays = reportParams.WeekDays;
        }

        public virtual object Clone()
        {
            return new HeatmapReportParams(this);
        }
    }
}
