/*
 * Holds one queue-analysis result as a list of per-zone states and a list of rectangles. Neither
 * list is ever null, because both setters substitute empty lists. The copy constructor, which
 * Clone uses, fills ZoneStates from CloneAllItems and Rects from CreateItemsCopy. GetEvents turns
 * each zone state flagged IsQueue into a QueueEventInfo, and GetEventCount counts those same
 * states, so the two always agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace Mivolor.VMS
{
    [Serializable]
    public class QueueAnalyticsResult : ICloneable
    {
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

        public List<RectangleF> Rects
        {
            get
            {
                return _rects;
            }
            set
            {
                _rects = value ?? new List<RectangleF>();
            }
        }

        /// <summary>
        /// True only when both lists are empty, so a result holding rectangles alone is not empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return ZoneStates.Count == 0 && Rects.Count == 0;
            }
        }

        private List<QueueZoneState> _zoneStates = new List<QueueZoneState>();
        private List<QueueEventInfo> _events = new List<QueueEventInfo>();
        private List<RectangleF> _rects = new List<RectangleF>();

        public QueueAnalyticsResult()
        {
        }

        public QueueAnalyticsResult(QueueAnalyticsResult result)
        {
            if (result == null)
            {
                throw new ArgumentNullException();
            }
            // Rects is filled from CreateItemsCopy rather than CloneAllItems.
            ZoneStates = result.ZoneStates.CloneAllItems();
            Rects = result.Rects.CreateItemsCopy();
        }

        public object Clone()
        {
            return new QueueAnalyticsResult(this);
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            QueueAnalyticsResult qres = (QueueAnalyticsResult)obj;
            return ZoneStates.AreItemsEqual(qres.ZoneStates) && Rects.AreItemsEqual(qres.Rects);
        }

        /// <summary>
        /// Uses the zone-state count as the hash, so results with the same number of zones collide.
        /// </summary>
        public override int GetHashCode()
        {
            return ZoneStates.Count;
        }

        public int GetEventCount()
        {
            return ZoneStates.Count(z => z.IsQueue);
        }

        /// <summary>
        /// Builds a new list on each call in ZoneStates order and carries over only ZoneIndex and
        /// QueueLength. For example, states flagged true, false, true produce two events, taken
        /// from the first and third states.
        /// </summary>
        public List<QueueEventInfo> GetEvents()
        {
            List<QueueEventInfo> events = new List<QueueEventInfo>();
            foreach (var zs in ZoneStates)
            {
                if (zs.IsQueue)
                {
                    events.Add(new QueueEventInfo
                    {
                        ZoneIndex = zs.ZoneIndex,
                        QueueLength = zs.QueueLength
                    });
                }
            }
            return events;
        }
    }
}
