/*
 * Places named objects in a tree through GroupID, where each object points to its parent's ID and
 * Guid.Empty marks the top level. The helpers resolve parents or children by scanning flat
 * collections for matching IDs. BuildFullName and GetActivePasswordPolicy walk upward from one
 * object, while InSubGroup, GetAllNotChilds and GetAllChildObjectsInDepthOrder walk downward level
 * by level using a work list. IsParentValid relies on InSubGroup.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;

namespace Mivolor.VMS
{
    #region Class GroupedObject

    /// <summary>
    /// Класс, описывающий объект, который содержится в группе одного из объектов-групп определенного типа
    /// </summary>
    [Serializable]
	[ComVisible(true)]
	public class GroupedObject : NamedObject, IGroupedObject
    {
        #region Properties

        /// <summary>
        /// Уникальный идентификатор объекта-группы объекта, который содержится вогруппе
        /// </summary>
        public Guid GroupID { get; set; }

        /// <summary>
        /// Вспомогательный метод: признак того, является ли объект, в котором содержится данный объект, пустым
        /// </summary>
        public bool IsGroupIdEmpty
        {
            get
            {
                return (GroupID == Guid.Empty);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Создает объект типа <c>GroupedObject</c>
        /// </summary>
        public GroupedObject()
        {
        }

        /// <summary>
        /// Создает объект типа <c>GroupedObject</c> на основе заранее созданного
        /// </summary>
        /// <param name="obj">Объект типа <c>GroupedObject</c>, на основе которого создается новый</param>
        protected GroupedObject(GroupedObject obj)
            : base(obj)
        {
            GroupID = obj.GroupID;
        }

        #endregion

        #region Overrides

        public override object Clone()
        {
            return new GroupedObject(this);
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            // base.Equals has already returned false for null or for a different runtime type, so
            // this cast succeeds; GroupID is compared in addition to the ID and Name that the base
            // classes check.
            GroupedObject b = (GroupedObject)obj;

            return (GroupID == b.GroupID);
        }

        public override int GetHashCode()
        {
            // Only ID is hashed, which stays consistent with Equals because equal objects share an
            // ID.
            return ID.GetHashCode();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Joins names from the topmost reachable ancestor down to the object, separated by "::";
        /// for example, Cam inside Floor1 inside Building gives "Building::Floor1::Cam". The walk
        /// stops when a parent ID is empty or not found, and an unknown objectId gives an empty
        /// string.
        /// </summary>
        public static string BuildFullName(IList groupedObjects, Guid objectId)
        {
            if (groupedObjects == null)
            {
                throw new ArgumentNullException();
            }

            GroupedObject go        = BaseObject.Search(groupedObjects, objectId) as GroupedObject;
            string        fullName  = String.Empty;

            while ((go != null) && (go.ID != Guid.Empty))
            {
                // An object with an empty Name leaves fullName empty, so the next ancestor's name
                // starts the string without a separator.
                if (fullName == String.Empty)
                {
                    fullName = go.Name;
                }
                else
                {
                    fullName = go.Name + "::" + fullName;
                }

                go = BaseObject.Search(groupedObjects, go.GroupID) as GroupedObject;
            }

            return fullName;
        }

        /// <summary>
        /// Breadth-first walk from this object through groups; returns true when elementGroupId
        /// equals this object's ID or the ID of any descendant reached by following GroupID links.
        /// </summary>
        public bool InSubGroup(GroupedObject[] groups, Guid elementGroupId)
        {
            if (groups == null)
            {
                throw new ArgumentNullException();
            }

            List<GroupedObject> toCheck = new List<GroupedObject> { this };

            while (toCheck.Count > 0)
            {
                GroupedObject group = toCheck[0];

                toCheck.Remove(group);

                if (elementGroupId == group.ID)
                {
                    return true;
                }

                // проверяем вложенные группы
                foreach (GroupedObject go in groups)
                {
                    if (go.GroupID == group.ID)
                    {
                        toCheck.Add(go);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns a copy of allObjects with this object and its descendants taken out, leaving the
        /// objects that are not below it. List.Remove uses Equals, so it drops the first entry that
        /// matches in type, ID, Name and GroupID.
        /// </summary>
        public List<GroupedObject> GetAllNotChilds(GroupedObject[] allObjects)
        {
            if (allObjects == null)
            {
                throw new ArgumentNullException();
            }

            if (ID == Guid.Empty) // у корневого объекта вообще нет родственников => так, порядок, все его дети уже собраны
            {
                return new List<GroupedObject>();
            }

            List<GroupedObject> groups = new List<GroupedObject>(allObjects);
            List<GroupedObject> result  = new List<GroupedObject> { this };

            while (result.Count > 0)
            {
                GroupedObject group = result[0];

                result.RemoveAt(0);
                groups.Remove(group);

                // проверяем вложенные группы
                foreach (GroupedObject go in groups)
                {
                    if (go.GroupID == group.ID)
                    {
                        result.Add(go);
                    }
                }
            }

            return groups;
        }

        /// <summary>
        /// Collects every descendant of parentGroupId, without the parent itself, one level at a
        /// time. For example, parent P with children A and B, where A holds A1 and B holds B1,
        /// yields A, B, A1, B1. Guid.Empty collects the top-level objects and everything below
        /// them.
        /// </summary>
        public static List<T> GetAllChildObjectsInDepthOrder<T>(List<T> groups, Guid parentGroupId)
            where T : IGroupedObject
        {
            List<T>     toReturn    = new List<T>();
            List<Guid>  toIter      = new List<Guid>() { parentGroupId };
            Guid        curGroup;

            while (toIter.Count > 0)
            {
                curGroup = toIter[0];

                foreach (T t in groups)
                {
                    if (t.GroupID == curGroup)
                    {
                        toReturn.Add(t);
                        toIter.Add(t.ID);
                    }
                }

                // The current ID is removed only after its children have been appended, so toIter
                // acts as a queue.
                toIter.RemoveAt(0);
            }

            return toReturn;
        }

        public bool IsParentValid(GroupedObject[] allObjects, GroupedObject parent)
        {
            if (allObjects == null)
            {
                throw new ArgumentNullException();
            }

            // An object without an ID, or a missing parent, places no restriction, so the choice
            // is accepted.
            if ((ID == Guid.Empty) || (parent == null))
            {
                return true;
            }

            // A parent equal to this object, or one below it, would make the GroupID chain
            // circular.
            return ((ID != parent.ID) && (!InSubGroup(allObjects, parent.ID)));
        }

        /// <summary>
        /// Walks up from the user's group through its parents and returns the first referenced
        /// policy that is found in passwordPolicies. If the chain yields none, it returns the first
        /// policy marked IsDefault, or null when there is none; null lists also give null.
        /// </summary>
        public static PasswordPolicy GetActivePasswordPolicy(List<UserGroup> allGroups, List<PasswordPolicy> passwordPolicies, Guid userGroupId)
        {
            if (allGroups == null || passwordPolicies == null)
            {
                return null;
            }

            UserGroup curGroup = allGroups.Search(userGroupId);
            while (curGroup != null)
            {
                PasswordPolicy policy = (curGroup.PasswordPolicyID != Guid.Empty) ? passwordPolicies.Search(curGroup.PasswordPolicyID) : null;

                if (policy != null)
                {
                    return policy;
                }

                curGroup = (curGroup.GroupID != Guid.Empty) ? allGroups.Search(curGroup.GroupID) : null;
            }

            return passwordPolicies.Find(p => p.IsDefault);
        }
        #endregion
    }

    #endregion
}
