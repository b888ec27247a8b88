/*
 * Holds the list of simple conditions that a camera script applies to RFID reader events, and
 * tests an incoming event against them. Conditions on the same variable act as alternatives: a
 * variable passes if any of its conditions holds, and the event passes only if every variable
 * named in the list passes. The copy constructor and Clone copy the list with CloneAllItems, and
 * Equals compares lists with AreItemsEqual.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	[Serializable]
	public class CameraScriptRdcRfidParams : CameraScriptParams
	{
        private List<SimpleCondition> _conditions = new List<SimpleCondition>();

        public List<SimpleCondition> Conditions
        {
			get { return _conditions; }
            // A null value becomes an empty list, so CheckEventInfo and the copy constructor can
            // read Conditions without null checks.
            set { _conditions = value ?? new List<SimpleCondition>(); }
		}

		public CameraScriptRdcRfidParams()
		{
		}

		protected CameraScriptRdcRfidParams(CameraScriptRdcRfidParams parms)
		{
			if (parms == null)
				throw new ArgumentNullException();

            Conditions = parms.Conditions.CloneAllItems();
		}
		
		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;

			var other = (CameraScriptRdcRfidParams)obj;

			return Conditions.AreItemsEqual(other.Conditions);
		}

        public override int GetHashCode()
        {
            // The hash depends only on the runtime type, so equal instances hash alike even though
            // Conditions can change after the object is stored.
            return GetType().GetHashCode();
        }

		public override object Clone()
		{
			return new CameraScriptRdcRfidParams(this);
		}

		public override bool IsTypeSupported(CameraEventType type)
		{
			return TypeHasRdcRfidParams(type);
		}

		public override bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData)
		{
			var ei = eventInfo as RdcRfidEventInfo;
			// Events of any other info type fail the check outright.
			if (ei == null)
				return false;

			// Holds the variables for which at least one condition has already held; a later
			// failing condition on such a variable no longer rejects the event.
			var simpleVariablesOk = new List<string>();

		    for (var i = 0; i < Conditions.Count; i++)
			{
			    var condition = Conditions[i];
                // Rejection waits until the last condition on a variable. With conditions A=1,
                // A=2, B=3 and an event where A is 2 and B is 3, index 0 fails but is not the last
                // for A, index 1 passes and records A, and index 2 passes, so the result is true.
                if (SimpleConditionChecker.CheckField(ei, condition) == true)
                {
                    if (!simpleVariablesOk.Contains(condition.Variable))
                        simpleVariablesOk.Add(condition.Variable);
                }
			    else
			    {
                    // if this is the last condition on this variable
                    if (Conditions.FindLastIndex(c => c.Variable == condition.Variable) == i)
                    {
                        // ensure that we have true condition for variable;
                        // otherwise reject.
			            if (!simpleVariablesOk.Contains(condition.Variable))
			                return false;
			    }
			}
			}

			// An empty Conditions list accepts every RdcRfidEventInfo.
			return true;
		}

		public static bool TypeHasRdcRfidParams(CameraEventType type)
		{
			return type == CameraEventType.RdcRfid;
		}
	}
}
