/*
 * Carries a heatmap report's output: the camera, the map as raw bytes with its pixel size, and a
 * video frame. Clone goes through the copy constructor.
 */
using System;
using System.Drawing;

namespace Mivolor.VMS
{
    [Serializable]
    public class HeatmapReportResult : ICloneable
    {
        public Guid CameraID { get; set; }

        public byte[] MapImageRawData
        {
            get
            {
                return this._mapImageRawData;
            }
            set
            {
                // Assigning null stores an empty array, so the copy constructor can read Length
                // without a check.
                this._mapImageRawData = value ?? new byte[0];
            }
        }

        public Size MapImageSize { get; set; }
        public VideoFrame Frame { get; set; }

        private byte[] _mapImageRawData = new byte[0];

        public HeatmapReportResult()
        {
        }

        /// <summary>
        /// Makes a deep copy: the byte array is duplicated and the frame is cloned. A null Frame
        /// is copied as null.
        /// </summary>
        public HeatmapReportResult(HeatmapReportResult reportResult)
        {
            if (reportResult == null)
            {
                throw new ArgumentNullException();
            }

            CameraID = reportResult.CameraID;

            MapImageRawData = new byte[reportResult.MapImageRawData.Length];
            Array.Copy(reportResult.MapImageRawData, MapImageRawData, MapImageRawData.Length);

            MapImageSize = reportResult.MapImageSize;

            // Clone returns object, hence the cast back to VideoFrame.
            Frame = reportResult.Frame == null ? null : (VideoFrame)reportResult.Frame.Clone();
        }

        public virtual object Clone()
        {
            return new HeatmapReportResult(this);
        }
    }
}
