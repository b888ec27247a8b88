/*
 * Holds one camera's recorded time span on one disk, and merges such spans into one per camera.
 * CombineByCamera calls Search on its own growing result list to find the entry already built for
 * a camera. The private copy constructor backs Clone and also seeds each new merged entry, so the
 * input periods are not modified.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    #region Class CameraPeriod

    /// <summary>
    /// Класс, описывающий период записи камеры на диске
    /// </summary>
    [Serializable]
    public sealed class CameraPeriod : ICloneable
    {
        #region Properties

        /// <summary>
        /// Id камеры
        /// </summary>
        public Guid CameraID { get; set; }

        /// <summary>
        /// Id диска
        /// </summary>
        public Guid DiskID { get; set; }

        /// <summary>
        /// Дата-время начала записи
        /// </summary>
        public DateTime RecordStart { get; set; }

        /// <summary>
        /// Дата-время конца записи
        /// </summary>
        public DateTime RecordEnd { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Создает объект типа <see cref="CameraPeriod"/>
        /// </summary>
        public CameraPeriod()
        {
        }

        /// <summary>
        /// Создает объект типа <see cref="CameraPeriod"/> на основе заранее созданного
        /// </summary>
        /// <param name="period">Объект типа <see cref="CameraPeriod"/>, на основе которого создается новый</param>
        private CameraPeriod(CameraPeriod period)
        {
            // Copies all four values; they are Guid and DateTime values, so the copy shares no
            // state with the source.
            if (period == null)
            {
                throw new ArgumentNullException();
            }

            CameraID    = period.CameraID;
            DiskID      = period.DiskID;
            RecordStart = period.RecordStart;
            RecordEnd   = period.RecordEnd;
        }

        #endregion

        #region Methods

        public object Clone()
        {
            return new CameraPeriod(this);
        }

        /// <summary>
        /// Linear scan that returns the first period whose CameraID matches, or null when none does
        /// or the list is empty; DiskID and times are ignored.
        /// </summary>
        public static CameraPeriod Search(List<CameraPeriod> periods, Guid cameraId)
        {
            if (periods == null)
            {
                throw new ArgumentNullException();
            }

            foreach (CameraPeriod period in periods)
            {
                if (period.CameraID == cameraId)
                {
                    return period;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds one period per camera, in order of first appearance, spanning the earliest start
        /// and latest end over all of that camera's disks. Example: camera A on disk 1 from 10:00
        /// to 12:00 and on disk 2 from 09:00 to 11:00 gives A from 09:00 to 12:00, and any gap
        /// between the input periods is not represented.
        /// </summary>
        public static List<CameraPeriod> CombineByCamera(List<CameraPeriod> cameraDiskPeriods)
        {
            if (cameraDiskPeriods == null)
            {
                throw new ArgumentNullException();
            }

            List<CameraPeriod> periods = new List<CameraPeriod>();

            foreach (CameraPeriod period in cameraDiskPeriods)
            {
                CameraPeriod cp = Search(periods, period.CameraID);

                if (cp == null)
                {
                    cp          = new CameraPeriod(period);
                    // A merged period covers several disks, so its DiskID is cleared to
                    // Guid.Empty.
                    cp.DiskID   = Guid.Empty;

                    periods.Add(cp);
                }
                else
                {
                    if (cp.RecordStart > period.RecordStart)
                    {
                        cp.RecordStart = period.RecordStart;
                    }

                    if (cp.RecordEnd < period.RecordEnd)
                    {
                        cp.RecordEnd = period.RecordEnd;
                    }
                }
            }

            return periods;
        }
        #endregion
    }

    #endregion
}
