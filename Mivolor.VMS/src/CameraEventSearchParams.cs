using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
    /// <summary>
    /// Используется как входной параметр метода <see cref="IArchiveEngine.SearchEvents"/>.
    /// </summary>
    [Serializable]
    public class CameraEventSearchParams : ICloneable
    {
        private List<Guid> _cameraIds = new List<Guid>();
        private List<Guid> _hostIds = new List<Guid>();
        private List<CameraEventType> _types = new List<CameraEventType>();
        private List<CameraAlarmLevel> _levels = new List<CameraAlarmLevel>();
        private string _description = String.Empty;
        /// <summary>
        /// Set straight on the field, so the default skips the range clamp in the setter.
        /// </summary>
        private int _maxResultCount = GlobalAppFlags.ArchiveEventSearchMaxCount;

        /// <summary>
        /// Gets or sets an interval lower bound in DateTime.
        /// </summary>
        public DateTime TimeFrom { get; set; }

        /// <summary>
        /// Gets or sets an interval upper bound in DateTime.
        /// </summary>
        public DateTime TimeTo { get; set; }

        /// <summary>
        /// Gets or sets a (positive) limit of search results.
        /// </summary>
        public int MaxResultCount
        {
            get { return _maxResultCount; }
            // Values are clamped to 1000..100000, so 5 becomes 1000 and 200000 becomes 100000.
            set { _maxResultCount = value.LimitToRange(1000, 100000); }
        }

        /// <summary>
        /// Gets or sets an array of camera IDs, events of which will be looked up.
        /// The empty list means all cameras.
        /// </summary>
        public List<Guid> CameraIDs
        {
            get { return _cameraIds; }
            set { _cameraIds = value ?? new List<Guid>(); }
        }

        /// <summary>
        /// Gets or sets an array of host IDs, events of which will be looked up.
        /// The empty list means all hosts.
        /// </summary>
        public List<Guid> HostIDs
        {
            get { return _hostIds; }
            set { _hostIds = value ?? new List<Guid>(); }
        }

        /// <summary>
        /// Gets or sets an array of event types, events of which will be looked up.
        /// The empty list means all types.
        /// </summary>
        public List<CameraEventType> Types
        {
            get { return _types; }
            set { _types = value ?? new List<CameraEventType>(); }
        }

        /// <summary>
        /// Gets or sets an array of event levels, events of which will be looked up.
        /// The empty list means all levels.
        /// </summary>
        public List<CameraAlarmLevel> Levels
        {
            get { return _levels; }
            set { _levels = value ?? new List<CameraAlarmLevel>(); }
        }

        /// <summary>
        /// Gets or sets an event description to be looked up.
        /// An empty or whitespace string means all descriptions.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets a dual indication of whether <see cref="CameraIDs"/> is empty.
        /// </summary>
        public bool AllCameras { get { return CameraIDs.Count == 0; } }

        /// <summary>
        /// Gets a dual indication of whether <see cref="HostIDs"/> is empty.
        /// </summary>
        public bool AllHosts { get { return HostIDs.Count == 0; } }

        /// <summary>
        /// Gets a dual indication of whether <see cref="Types"/> is empty.
        /// </summary>
        public bool AllTypes { get { return Types.Count == 0; } }

        /// <summary>
        /// An empty Levels list means that levels are not filtered.
        /// </summary>
        public bool AllLevels { get { return Levels.Count == 0; } }

        /// <summary>
        /// Whitespace counts as empty here, so a description of "  " matches everything.
        /// </summary>
        public bool AllDescriptions { get { return string.IsNullOrWhiteSpace(Description); } }


        /// <summary>
        /// Initializes a new instance of the <see cref="CameraEventSearchParams"/> class.
        /// </summary>
        public CameraEventSearchParams()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CameraEventSearchParams"/> class
        /// by cloning the specified <paramref name="searchParams"/>.
        /// </summary>
        /// <param name="searchParams">
        /// Search params to clone.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="searchParams"/> is a null reference (Nothing in Visual Basic).
        /// </exception>
        public CameraEventSearchParams(CameraEventSearchParams searchParams)
        {
            if (searchParams == null) throw new ArgumentNullException();

            TimeFrom = searchParams.TimeFrom;
            TimeTo = searchParams.TimeTo;
            // Goes through the setter, so the copied value is clamped again.
            MaxResultCount = searchParams.MaxResultCount;
            // The lists are copied, so editing the clone's filters leaves the source unchanged.
            CameraIDs = searchParams.CameraIDs.CreateItemsCopy();
            HostIDs = searchParams.HostIDs.CreateItemsCopy();
            Types = searchParams.Types.CreateItemsCopy();
            Levels = searchParams.Levels.CreateItemsCopy();
            Description = searchParams.Description;
        }


        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        public virtual object Clone()
        {
            return new CameraEventSearchParams(this);
        }

        /// <summary>
        /// Data stored without these fields deserializes them as null or 0, so defaults are
        /// restored.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (_hostIds == null)
                _hostIds = new List<Guid>();

            // A missing or zero count falls back to the global default; the field is set directly,
            // so no clamp applies.
            if ( _maxResultCount <= 0 )
                _maxResultCount = GlobalAppFlags.ArchiveEventSearchMaxCount;
        }
    }
}
