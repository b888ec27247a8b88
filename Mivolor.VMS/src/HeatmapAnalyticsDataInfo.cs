/*
 * Adds the camera and the moment a heatmap belongs to, reusing the base class's array copying and
 * comparison.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class HeatmapAnalyticsDataInfo : HeatmapAnalyticsData
    {
        public Guid CameraID { get; set; }
        public DateTime Time { get; set; }

        public HeatmapAnalyticsDataInfo()
        {
        }

        /// <summary>
        /// The base constructor runs first and throws ArgumentNullException for a null source
        /// before CameraID is read.
        /// </summary>
        public HeatmapAnalyticsDataInfo(HeatmapAnalyticsDataInfo dataInfo) : base(dataInfo)
        {
            CameraID = dataInfo.CameraID;
            Time = dataInfo.Time;
        }

        /// <summary>
        /// The base constructor copies the array from data, so later changes to data do not reach
        /// this instance.
        /// </summary>
        public HeatmapAnalyticsDataInfo(Guid cameraId, DateTime time, HeatmapAnalyticsData data) : base(data)
        {
            CameraID = cameraId;
            Time = time;
        }

        public override object Clone()
        {
            return new HeatmapAnalyticsDataInfo(this);
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            // The cast holds because base.Equals has already required the same runtime type.
            HeatmapAnalyticsDataInfo hadi = (HeatmapAnalyticsDataInfo)obj;
            return CameraID == hadi.CameraID && Time == hadi.Time;
        }

        public override int GetHashCode()
        {
            return Size.GetHashCode();
        }
    }
}
