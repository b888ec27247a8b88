/*
 * Holds one module's output for a frame: detected blobs, registered events, processed zones and a
 * text description. The setters replace null with an empty value. The copy constructor fills each
 * list through CloneAllItems, and Equals compares the three lists item by item together with
 * ModuleID and Description. OnDeserialized repairs two fields that deserialization can leave null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
    /// <summary>
    /// Result of processing frame from <see cref="IExternalModule"/>.
    /// </summary>
    [Serializable]
    public class ExternalAnalyticsResult : ICloneable
    {
        /// <summary>
        /// ID of module (same as <see cref="IExternalModule.ID"/>).
        /// </summary>
        public Guid ModuleID { get; set; }

        /// <summary>
        /// Detected objects.
        /// </summary>
        public List<ExternalAnalyticsBlob> Blobs
        {
            get { return _blobs; }
            // Assigning null stores a new empty list instead, so reading Count after this setter
            // cannot hit null.
            set { _blobs = value ?? new List<ExternalAnalyticsBlob>(); }
        }

        /// <summary>
        /// Registered events.
        /// </summary>
        public List<ExternalEventInfo> Events
        {
            get { return _events; }
            set { _events = value ?? new List<ExternalEventInfo>(); }
        }

        /// <summary>
        /// Description of result.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value ?? string.Empty; }
        }

        /// <summary>
        /// Processed zones.
        /// </summary>
        public List<ExternalAnalyticsZone> Zones
        {
            get { return _zones; }
            set { _zones = value ?? new List<ExternalAnalyticsZone>(); }
        }

        /// <summary>
        /// Is empty result (Blobs.Count == 0 AND Events.Count == 0 AND Zones.Count == 0)?
        /// </summary>
        public bool IsEmpty
        {
            // True only when all three lists are empty. Description is ignored, so a result that
            // holds nothing but text still counts as empty.
            get { return Blobs.Count == 0 && Events.Count == 0 && Zones.Count == 0; }
        }


        // ===========================================================================================

        List<ExternalAnalyticsBlob> _blobs = new List<ExternalAnalyticsBlob>();
        List<ExternalEventInfo> _events = new List<ExternalEventInfo>();
        List<ExternalAnalyticsZone> _zones = new List<ExternalAnalyticsZone>();
        string _description = string.Empty;


        // ===========================================================================================

        public ExternalAnalyticsResult()
        {
        }

        public ExternalAnalyticsResult(ExternalAnalyticsResult result)
        {
            // A null source throws before any field is copied.
            if (result == null)
                throw new ArgumentNullException();

            ModuleID = result.ModuleID;
            Blobs = result.Blobs.CloneAllItems();
            Events = result.Events.CloneAllItems();
            Description = result.Description;
            Zones = result.Zones.CloneAllItems();
        }

        public object Clone()
        {
            return new ExternalAnalyticsResult(this);
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;

            if (obj == null || GetType() != obj.GetType())
                return false;

            ExternalAnalyticsResult eItem = (ExternalAnalyticsResult)obj;
            return ModuleID == eItem.ModuleID &&
                Blobs.AreItemsEqual(eItem.Blobs) &&
                Events.AreItemsEqual(eItem.Events) && 
                Description == eItem.Description &&
                Zones.AreItemsEqual(eItem.Zones);
        }

        public override int GetHashCode()
        {
            // The hash is just the blob count. A result kept in a hashed collection must keep the
            // same number of blobs, or lookups will miss it.
            return Blobs.Count;
        }


        // ===========================================================================================

        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // Binary deserialization runs neither constructors nor field initializers, so a field
            // that is missing or null in the stored data arrives null. Description and Zones are
            // reset to empty values here.
            if (_description == null)
                _description = string.Empty;

            if (_zones == null)
                _zones = new List<ExternalAnalyticsZone>();
        }
    }
}
