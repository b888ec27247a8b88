/*
 * Holds the face-recognition filter of a camera script and decides whether a face-recognition
 * event passes it. CheckEventInfo first runs the card-membership and group filters against a
 * List<FRPerson> found in the advanced data. Only if those pass does it run the SimpleCondition
 * list through SimpleConditionChecker, where conditions are grouped by variable. An unset filter
 * lets every event through its stage: a null IsInCards, an empty GroupsIDs or an empty Conditions
 * list. The setters, the field initializers and the deserialization hook keep both lists non-null.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using System.Linq;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptFRParams : CameraScriptParams
    {
        /// <summary>
        /// Null skips the card check. True or false requires the event's person to be found, or not
        /// found, in the person list given to CheckEventInfo.
        /// </summary>
        public bool? IsInCards
        {
            get { return _isInCards; }
            set { _isInCards = value; }
        }

        /// <summary>
        /// An empty list turns the group filter off. Otherwise the person must belong to at least
        /// one listed group.
        /// </summary>
        public List<Guid> GroupsIDs
        {
            get { return _groupIds; }
            set { _groupIds = value != null ? value : new List<Guid>(); }
        }

        public List<SimpleCondition> Conditions
        {
            get { return _conditions; }
            set { _conditions = (value != null ? value : new List<SimpleCondition>()); }
        }

        public CameraScriptFRParams()
        {
        }

        /// <summary>
        /// Throws ArgumentNullException on null. The lists are built through CreateItemsCopy and
        /// CloneAllItems rather than by assigning the source lists.
        /// </summary>
        protected CameraScriptFRParams(CameraScriptFRParams parms)
        {
            if (parms == null)
                throw new ArgumentNullException();

            IsInCards = parms.IsInCards;
            GroupsIDs = parms.GroupsIDs.CreateItemsCopy();
            Conditions = parms.Conditions.CloneAllItems();
        }

        /// <summary>
        /// Fields are compared only after base.Equals succeeds, and the cast expects obj to be of
        /// this type.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;

            var parms = (CameraScriptFRParams)obj;
            return
                IsInCards == parms.IsInCards &&
                GroupsIDs.AreItemsEqual(parms.GroupsIDs) &&
                Conditions.AreItemsEqual(parms.Conditions);
        }

        /// <summary>
        /// The hash depends only on the runtime type, so it stays consistent with Equals whatever
        /// the field values are.
        /// </summary>
        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        public override object Clone()
        {
            return new CameraScriptFRParams(this);
        }

        public override bool IsTypeSupported(CameraEventType type)
        {
            return TypeHasFRParams(type);
        }

        /// <summary>
        /// Returns false for an event that is not an FREventInfo or for a null advancedData.
        /// Because &amp;&amp; short-circuits, the conditions are evaluated only when the base
        /// fields pass.
        /// </summary>
        public override bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData)
        {
            var frEventInfo = eventInfo as FREventInfo;
            if (frEventInfo == null || advancedData == null)
                return false;

            return
                CheckEventInfo_BaseFields(frEventInfo, advancedData) &&
                CheckEventInfo_Conditions(frEventInfo, advancedData);
        }

        #region Utility

        /// <summary>
        /// The person list is the first advancedData item whose exact runtime type is
        /// List&lt;FRPerson&gt;. Without one an empty list is used: IsInCards true then fails,
        /// IsInCards false passes, and a non-empty group filter fails.
        /// </summary>
        bool CheckEventInfo_BaseFields(FREventInfo eventInfo, List<object> advancedData)
        {
            bool bIsInCards = false;
            if (!IsInCards.HasValue)
            {
                bIsInCards = true;
            }
            else
            {
                var persons = (List<FRPerson>)advancedData.Find(d => d.GetType() == typeof(List<FRPerson>)) ?? new List<FRPerson>();
                bool isPersonInCards = (persons.Search<FRPerson>(eventInfo.PersonID) != null);
                bIsInCards = (IsInCards.Value == isPersonInCards);
            }

            bool bGroups = false;
            if (GroupsIDs.Count == 0)
            {
                bGroups = true;
            }
            else
            {
                var persons = (List<FRPerson>)advancedData.Find(d => d.GetType() == typeof(List<FRPerson>)) ?? new List<FRPerson>();
                FRPerson person = persons.Search<FRPerson>(eventInfo.PersonID);
                // Passes when any of the person's group IDs appears in GroupsIDs. Find returns
                // Guid.Empty when none does.
                bGroups = (person != null) && (person.GroupIDs.Find(id => GroupsIDs.Contains(id)) != Guid.Empty);
            }
            return bIsInCards && bGroups;
        }

        /// <summary>
        /// Conditions that share a Variable are alternatives, and every distinct variable must
        /// hold. A variable fails only at its last condition, and only if none of its conditions
        /// succeeded before. Example: conditions A1, B1, A2 where A1 fails, B1 passes and A2 fails.
        /// At index 0 the last A is at index 2, so the loop goes on; index 1 records B; at index 2
        /// A has no success, so the result is false. Had A1 passed, the result would be true.
        /// </summary>
        private bool CheckEventInfo_Conditions(FREventInfo eventInfo, List<object> advancedData)
        {
            //The condition will succeed if at at least once the field was successfully verified and no errors occurred
            List<string> VariablesFound = new List<string>();
            for (int i = 0; i < Conditions.Count; i++)
            {
                SimpleCondition condition = Conditions[i];

                //Trying to get value from known fields of the event object
                var CheckResult = SimpleConditionChecker.CheckField(eventInfo, condition) 
                    ??  SimpleConditionChecker.CheckProperty(eventInfo, condition);   //Try to get value from known Properties of the event object

                // A null result from both CheckField and CheckProperty lands in the else branch,
                // the same as a failed check.
                if (CheckResult == true)
                {
                    // The variable was found and the value matched the condition
                    if (!VariablesFound.Contains(condition.Variable))
                        VariablesFound.Add(condition.Variable);
                }
                else
                {
                    // It is the last condition with the current variable and the event wasn't able to satisfy this condition
                    bool IsTheLastConditionWithCurrentVariable = (Conditions.FindLastIndex(c => c.Variable == condition.Variable) == i);
                    if (IsTheLastConditionWithCurrentVariable && !VariablesFound.Contains(condition.Variable))
                       return false; //There are no succesfull checks with current variable
                }
            }

            // Also reached when Conditions is empty.
            return true;
        }

        //checks if type has Group/InCards params
        public static bool TypeHasFRParams(CameraEventType type)
        {
            // Only FaceRecognition carries these parameters, and IsTypeSupported relies on this.
            switch (type)
            {
                case CameraEventType.FaceRecognition:
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Deserialization fills fields without running initializers or setters, so a stream that
        /// lacks the lists leaves them null. They are reset to empty lists because the filter
        /// checks read Count without null tests.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            if (_groupIds == null)
                _groupIds = new List<Guid>();
            if (_conditions == null)
                _conditions = new List<SimpleCondition>();
        }

        #endregion

        private bool? _isInCards;
        private FREventState? _state;
        private List<Guid> _groupIds = new List<Guid>();
        private List<SimpleCondition> _conditions = new List<SimpleCondition>();
    }
}
