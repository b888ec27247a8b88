/*
 * Script parameters that match camera input-port events against a list of SimpleCondition entries.
 * The class mirrors the external-event parameters but accepts only CameraEventType.CameraInputPort
 * and CameraInputPortEventInfo events. Conditions is never null, because the setter substitutes an
 * empty list. The copy constructor, which Clone uses, fills Conditions from CloneAllItems instead
 * of sharing the source list.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptInputPortParams : CameraScriptParams
    {
        public List<SimpleCondition> Conditions {
            get
            {
                return _conditions;
            }
            set
            {
                _conditions = value ?? new List<SimpleCondition>();
            }
        }

        private List<SimpleCondition> _conditions = new List<SimpleCondition>();

        public CameraScriptInputPortParams()
        {
        }

        protected CameraScriptInputPortParams(CameraScriptInputPortParams parms)
        {
            if (parms == null)
            {
                throw new ArgumentNullException();
            }

            Conditions = parms.Conditions.CloneAllItems();
        }

        /// <summary>
        /// The cast relies on base.Equals having accepted obj; after that the condition lists are
        /// compared with AreItemsEqual.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }
            CameraScriptInputPortParams a = (CameraScriptInputPortParams)obj;
            return Conditions.AreItemsEqual(a.Conditions);
        }

        /// <summary>
        /// Every instance hashes to its runtime type, which keeps equal objects consistent at the
        /// cost of collisions.
        /// </summary>
        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        public override object Clone()
        {
            return new CameraScriptInputPortParams(this);
        }

        public override bool IsTypeSupported(CameraEventType type)
        {
            return TypeHasInputPortParams(type);
        }

        /// <summary>
        /// Conditions are grouped by Variable. Within a group, one passing condition is enough.
        /// Across groups, every group must pass. A variable's failure is only judged at its last
        /// condition in the list. If the event is not a CameraInputPortEventInfo the method returns
        /// false; no conditions means true.
        /// </summary>
        public override bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData)
        {
            CameraInputPortEventInfo cameraInputPortEventInfo = eventInfo as CameraInputPortEventInfo;
            if (cameraInputPortEventInfo == null)
            {
                return false;
            }
            List<string> list = new List<string>();
            for (int num = 0; num < Conditions.Count; num++)
            {
                var condition = Conditions[num];
                // A field check is tried first; when it returns null the property check is used,
                // and a null from both is treated as a failure.
                bool? flag = SimpleConditionChecker.CheckField(cameraInputPortEventInfo, condition) ??
                             SimpleConditionChecker.CheckProperty(cameraInputPortEventInfo, condition);
                // The list records each variable that has passed at least once, so later
                // conditions on the same variable cannot undo it.
                if (flag ?? false)
                {
                    if (!list.Contains(condition.Variable))
                    {
                        list.Add(condition.Variable);
                    }
                }
                else if (Conditions.FindLastIndex((SimpleCondition c) => c.Variable == condition.Variable) == num)
                {
                    // Example with PortNumber conditions at indexes 0 and 1 and an IsSignaled
                    // condition at index 2: index 0 failing is ignored, because index 1 is
                    // PortNumber's last condition. Index 1 failing returns false unless index 0
                    // passed. Index 2 failing always returns false, since it is the only
                    // IsSignaled condition.
                    if (!list.Contains(condition.Variable))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public static bool TypeHasInputPortParams(CameraEventType type)
        {
            return type == CameraEventType.CameraInputPort;
        }
    }
}
