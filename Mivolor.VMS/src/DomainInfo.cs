using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Mivolor.VMS
{
    /// <summary>
    /// Set of enabled module IDs plus information about neighbouring hosts.
    /// </summary>
    [Serializable]
    public class DomainInfo : ICloneable
    {
        private List<Guid> _moduleIds = new List<Guid>();
        private List<ServerInfo> _neighbourHostInfos = new List<ServerInfo>();

        public List<ServerInfo> NeighbourHostInfos
        {
            get { return _neighbourHostInfos; }
            set { _neighbourHostInfos = value ?? new List<ServerInfo>(); }
        }

        public DomainInfo()
        {
        }

        public DomainInfo(DomainInfo info)
        {
            if (info == null)
                throw new ArgumentNullException();

            _moduleIds           = info._moduleIds.CreateItemsCopy();
            NeighbourHostInfos   = info.NeighbourHostInfos.CloneAllItems();
        }

        public object Clone()
        {
            return new DomainInfo(this);
        }

        /// <summary>
        /// Keeps the IDs unique: add only when missing. Removing an ID that is absent does nothing.
        /// </summary>
        public void SetModuleEnabled(Guid moduleId, bool enabled)
        {
            if (enabled && !_moduleIds.Contains(moduleId))
                _moduleIds.Add(moduleId);
            else if (!enabled)
                _moduleIds.Remove(moduleId);
        }

        /// <summary>
        /// A null list does nothing.
        /// </summary>
        public void SetModulesEnabled(List<Guid> moduleIds, bool enabled)
        {
            if (moduleIds != null)
            {
                foreach (Guid guid in moduleIds)
                {
                    SetModuleEnabled(guid, enabled);
                }
            }
        }

        public bool GetModuleEnabled(Guid moduleId)
        {
            return _moduleIds.Contains(moduleId);
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the enabled set.
        /// </summary>
        public List<Guid> GetAllModuleIDs()
        {
            return _moduleIds.CreateItemsCopy();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            DomainInfo info = (DomainInfo) obj;

            // Comparison depends on the order of items in the lists.
            return _moduleIds.AreItemsEqual(info._moduleIds) && NeighbourHostInfos.AreItemsEqual(info.NeighbourHostInfos);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            foreach (Guid id in _moduleIds)
                hash = unchecked(hash * 31 + id.GetHashCode());
            return hash;
        }

        /// <summary>
        /// Data serialized without the neighbour list would otherwise leave it null.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (_neighbourHostInfos == null)
                _neighbourHostInfos = new List<ServerInfo>();
        }
    }
}
