/*
 * Holds one analytics output as three lists: detected blobs, raised events and indexes of active
 * zones. None of them can be null, because each setter swaps null for an empty list. Copies clone
 * blobs and events through CloneAllItems and copy the indexes element by element, so Clone gives
 * an instance that shares no list with its source. Equality compares all three lists item by item.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class NNAnalyticsResult : ICloneable
    {
        public List<NNAnalyticsBlob> Blobs
        {
            get { return _blobs; }
            set { _blobs = value ?? new List<NNAnalyticsBlob>(); }
        }

        public List<NNEventInfo> Events
        {
            get { return _events; }
            set { _events = value ?? new List<NNEventInfo>(); }
        }

        public List<int> ActiveZoneIndexes
        {
            get { return _activeZoneIndexes; }
            set { _activeZoneIndexes = value ?? new List<int>(); }
        }

        /// <summary>
        /// True only when all three lists are empty, so a single active zone index makes the result
        /// non-empty.
        /// </summary>
        public bool IsEmpty { get { return Blobs.Count == 0 && Events.Count == 0 && ActiveZoneIndexes.Count == 0; } }

        private List<NNAnalyticsBlob> _blobs = new List<NNAnalyticsBlob>();
        private List<NNEventInfo> _events = new List<NNEventInfo>();
        private List<int> _activeZoneIndexes = new List<int>();

        public NNAnalyticsResult()
        {

        }

        /// <summary>
        /// Throws on null, then assigns through the setters, so the copy keeps the rule that no
        /// list is null.
        /// </summary>
        public NNAnalyticsResult(NNAnalyticsResult result)
        {
            if (result == null)
                throw new ArgumentNullException();

            Blobs = result.Blobs.CloneAllItems();
            Events = result.Events.CloneAllItems();
            ActiveZoneIndexes = result.ActiveZoneIndexes.CreateItemsCopy();
        }

        public object Clone()
        {
            return new NNAnalyticsResult(this);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            if (obj == null || GetType() != obj.GetType()) return false;
            var other = (NNAnalyticsResult)obj;

            return Blobs.AreItemsEqual(other.Blobs) && Events.AreItemsEqual(other.Events) && ActiveZoneIndexes.AreItemsEqual(other.ActiveZoneIndexes);
        }

        /// <summary>
        /// Equal results have equal blob lists and so equal counts, which keeps this hash
        /// consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return Blobs.Count;
        }
    }
}
