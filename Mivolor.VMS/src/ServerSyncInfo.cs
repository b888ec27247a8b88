/*
 * Server sync snapshot: a time plus lists of object operations, forced record descriptors, alarm
 * events, active dome automatic camera IDs and unavailable host IDs. Each list setter replaces
 * null with an empty list, so readers can iterate without null checks. After deserialization the
 * two ID lists are recreated when missing, so they are never null even if the serialized data left
 * them unset.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public sealed class ServerSyncInfo
    {
        public DateTime Time { get; set; }

        private List<ObjectOperation> _operations = new List<ObjectOperation>();
        public List<ObjectOperation> Operations
        {
            get { return _operations; }
            // Null becomes a new empty list; a non-null list is stored by reference, so later
            // changes made by the caller show up here.
            set { _operations = value ?? new List<ObjectOperation>(); }
        }

        private List<ForcedRecordDescriptor> _forcedDescriptors = new List<ForcedRecordDescriptor>();
        public List<ForcedRecordDescriptor> ForcedDescriptors
        {
            get { return _forcedDescriptors; }
            set { _forcedDescriptors = value ?? new List<ForcedRecordDescriptor>(); }
        }

        private List<CameraEvent> _alarmEvents = new List<CameraEvent>();
        public List<CameraEvent> AlarmEvents
        {
            get { return _alarmEvents; }
            set { _alarmEvents = value ?? new List<CameraEvent>(); }
        }

        private List<Guid> _activeDomeAutomaticCameraIds = new List<Guid>();
        public List<Guid> ActiveDomeAutomaticCameraIds
        {
            get { return _activeDomeAutomaticCameraIds; }
            set { _activeDomeAutomaticCameraIds = value ?? new List<Guid>(); }
        }

        private List<Guid> _unavailableHostIds = new List<Guid>();
        public List<Guid> UnavailableHostIds
        {
            get { return _unavailableHostIds; }
            set { _unavailableHostIds = value ?? new List<Guid>(); }
        }

        public ServerSyncInfo()
        {
        }

        /// <summary>
        /// Field initializers do not run during binary deserialization, so fields absent from the
        /// data stay null until this method restores them as empty lists.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            if (_activeDomeAutomaticCameraIds == null)
            {
                _activeDomeAutomaticCameraIds = new List<Guid>();
            }

            if (_unavailableHostIds == null)
            {
                _unavailableHostIds = new List<Guid>();
            }
        }
    }
}
