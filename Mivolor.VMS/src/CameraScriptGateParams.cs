/*
 * Holds the gate-event filter for a camera script: a list of simple conditions and a check of
 * whether a gate event passes them. Conditions that share a Variable act as alternatives, while
 * each distinct variable must be met, so the list reads as an AND of ORs. Copying, equality and
 * cloning all work over the condition list on top of the base parameters.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptGateParams : CameraScriptParams
    {
        public List<SimpleCondition> Conditions
        {
            get { return _conditions; }
            // A null assignment becomes an empty list, so CheckEventInfo and the copy constructor
            // can iterate Conditions without a null check.
            set { _conditions = value ?? new List<SimpleCondition>(); }
        }
        List<SimpleCondition> _conditions = new List<SimpleCondition>();

        public CameraScriptGateParams()
        {
        }

        protected CameraScriptGateParams(CameraScriptGateParams parms)
        {
            if (parms == null) throw new ArgumentNullException();
            this.Conditions = parms.Conditions.CloneAllItems();
        }

        public override bool Equals(object obj)
        {
            if (base.Equals(obj) == false)
                return false;
            CameraScriptGateParams parms = (CameraScriptGateParams)obj;
            return this.Conditions.AreItemsEqual(parms.Conditions);
        }

        public override int GetHashCode()
        {
            return this.GetType().GetHashCode();
        }

        public override object Clone()
        {
            return new CameraScriptGateParams(this);
        }

        public override bool IsTypeSupported(CameraEventType type)
        {
            return TypeHasGateParams(type);
        }

        /// <summary>
        /// Returns false for any event that is not a GateEventInfo, and true when there are no
        /// conditions. A variable fails only when its last condition fails and none of its earlier
        /// conditions passed. For example, with [A=1, A=2, B=3] and an event having A=2 and B=3:
        /// the first condition fails but is not A's last, the second passes, and the third passes,
        /// so the result is true.
        /// </summary>
        public override bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData)
        {
            GateEventInfo gei = eventInfo as GateEventInfo;
            if (gei == null)
                return false;
            List<string> successVariables = new List<string>();
            for (int i = 0; i < this.Conditions.Count; i++)
            {
                SimpleCondition cond = this.Conditions[i];
                if (SimpleConditionChecker.CheckField(gei, cond) == true ||
                    SimpleConditionChecker.CheckProperty(gei, cond) == true)
                {
                    if (successVariables.Contains(cond.Variable) == false)
                        successVariables.Add(cond.Variable);
                    continue;
                }
                if (this.Conditions.FindLastIndex(c => c.Variable == cond.Variable) == i &&
                    successVariables.Contains(cond.Variable) == false)
                    return false;
            }
            return true;
        }

        public static bool TypeHasGateParams(CameraEventType type)
        {
            return type == CameraEventType.Gate;
        }
    }
}
