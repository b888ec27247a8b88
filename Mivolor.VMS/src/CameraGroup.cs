using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    /// <summary>
    /// This class represents one group in groups tree.
    /// Each group can has parents and children.
    /// </summary>
    [Serializable]
    public sealed class CameraGroup : GroupedObject
    {
        // network identifier for synchronisation
        public Guid LinkedHostID { get; set; }

        // description
        private string _description = string.Empty;

        /// <summary>
        /// Gets or sets the group description.
        /// </summary>
        public string Description
        {
            get { return _description; }
            // Descriptions are capped at 1024 characters, as for camera scripts.
            set { _description = Kernel.CutString(value, 1024); }
        }

        /// <summary>
        /// A group counts as a host root only when it is linked to a host, meaning LinkedHostID is
        /// not empty.
        /// </summary>
        public bool IsHostRoot
        {
            get { return LinkedHostID != Guid.Empty; }
        }

        public CameraGroup()
            : base()
        {
        }

        private CameraGroup(CameraGroup group)
            : base(group)
        {
            LinkedHostID = group.LinkedHostID;
            Description = group.Description;
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            var item = (CameraGroup)obj;
            return LinkedHostID == item.LinkedHostID && Description == item.Description;
        }

        public override int GetHashCode()
        {
            // The hash uses only ID, which stays stable while the description or the linked host
            // changes.
            return ID.GetHashCode();
        }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        public override object Clone()
        {
            return new CameraGroup(this);
        }

        /// <summary>
        /// Returns true if other group with the same name and same parent group exists
        /// </summary>
        public static bool IsDuplicateError(List<CameraGroup> allGroups, Guid groupId, string groupName, Guid groupParentGroupId)
        {
            foreach (var item in allGroups)
            {
                // if another group with the same name has been found within one level - error
                if ((item.ID != groupId) && (item.Name.ToLower() == groupName.ToLower()) && (item.GroupID == groupParentGroupId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets root host group for given group. Return null if has not found host root group.
        /// </summary>
        public static CameraGroup GetHostRootGroup(List<CameraGroup> groups, Guid groupId)
        {
            // Walks up through parent GroupID links until it finds a group linked to a host, runs
            // out of parents, or reaches an unknown ID.
            Kernel.ThrowIfNull(groups);

            // max depth of groups is 10000
            var levelCount = 10000;
            var currentGroupId = groupId;
            // loop for all groups until host root group will be found
            while (currentGroupId != Guid.Empty)
            {
                // prevent groups cycling
                if (levelCount-- < 0)
                {
                    throw new GroupSearchException();
                }

                // find group by id
                var group = groups.Search(currentGroupId);
                // if group has not found - break search
                if (group == null)
                {
                    // A missing parent ends the walk, and the method returns null instead of
                    // throwing.
                    break;
                }

                // if host root found return it
                if (group.IsHostRoot)
                {
                    return group;
                }

                // next iteration
                currentGroupId = group.GroupID;
            }

            return null;
        }

        /// <summary>
        /// Searches recursively down to the leaf of the tree starting with specific node, and if at least on node in tree contains any camera - returns true.
        /// groups All groups.
        /// cameras All cameras.
        /// groupId Group to search in tree.
        /// </summary>
        public static bool DoesGroupOrSubgroupsContainCameras(List<CameraGroup> groups, List<Camera> cameras, Guid groupId)
        {
            var lookup = new List<IGroupedObject>();
            // Cameras and groups go into one list, so the depth walk can step through subgroups
            // and still report cameras found at any depth. A null list counts as empty.
            lookup.AddRange(cameras ?? new List<Camera>());
            lookup.AddRange(groups ?? new List<CameraGroup>());
            var found = GroupedObject.GetAllChildObjectsInDepthOrder(lookup, groupId).Find(c => c is Camera);
            return found != null;
        }
    }
}
