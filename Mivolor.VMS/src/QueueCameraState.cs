/*
 * A snapshot of queue states for one camera at one moment: a camera ID, a timestamp and a list of
 * per-zone states that is never null, because the setter substitutes an empty list.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class QueueCameraState : ICloneable
    {
        public Guid CameraID { get; set; }

        public DateTime Time { get; set; }

        public List<QueueZoneState> ZoneStates
        {
            get
            {
                return _zoneStates;
            }
            set
            {
                _zoneStates = value ?? new List<QueueZoneState>();
            }
        }

        private List<QueueZoneState> _zoneStates = new List<QueueZoneState>();

        public QueueCameraState()
        {
        }

        /// <summary>
        /// Throws on null. ZoneStates is filled from CloneAllItems instead of sharing the source
        /// list, and Clone builds its copy through this constructor.
        /// </summary>
        public QueueCameraState(QueueCameraState qcs)
        {
            if (qcs == null)
            {
                throw new ArgumentNullException();
            }

            CameraID = qcs.CameraID;
            Time = qcs.Time;
            ZoneStates = qcs.ZoneStates.CloneAllItems();
        }

        public object Clone()
        {
            return new QueueCameraState(this);
        }
    }
}
