/*
 * Holds the settings of a camera script step that reacts to relay device input events: one relay
 * device ID and a list of simple conditions. CheckEventInfo accepts an event only when it is a
 * RelayDeviceEventInfo from that device and the conditions pass. Conditions that share a variable
 * are ORed, and groups for different variables are ANDed. Clone goes through the protected copy
 * constructor, which clones the condition list item by item, so a copy does not share the list
 * with the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivolor.VMS
{
	[Serializable]
	public class CameraScriptRelayDeviceParams : CameraScriptParams
	{
		private List<SimpleCondition> _conditions = new List<SimpleCondition>();

		public Guid RelayDeviceID { get; set; }

		public List<SimpleCondition> Conditions
		{
			get { return _conditions; }
			// Null is replaced by an empty list, so CheckEventInfo and Equals can read Conditions
			// without a null check.
			set { _conditions = value != null ? value : new List<SimpleCondition>(); }
		}

		public CameraScriptRelayDeviceParams()
		{

		}

		protected CameraScriptRelayDeviceParams(CameraScriptRelayDeviceParams parms)
		{
			if (parms == null) throw new ArgumentNullException(); // parms is null

			RelayDeviceID = parms.RelayDeviceID;
			Conditions = parms.Conditions.CloneAllItems();
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;

			CameraScriptRelayDeviceParams parms = (CameraScriptRelayDeviceParams)obj;
			return
				RelayDeviceID == parms.RelayDeviceID &&
				Conditions.AreItemsEqual(parms.Conditions);
		}

		public override int GetHashCode()
		{
			// The hash uses only the runtime type, so every instance of this class hashes alike;
			// this stays consistent with Equals, which compares more fields.
			return this.GetType().GetHashCode();
		}

		public override object Clone()
		{
			return new CameraScriptRelayDeviceParams(this);
		}

		public override bool IsTypeSupported(CameraEventType type)
		{
			return TypeHasRelayDeviceParams(type);
		}

		public override bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData)
		{
			RelayDeviceEventInfo ei = eventInfo as RelayDeviceEventInfo;
			if (ei == null) // is not our type
				return false;
			if (ei.RelayDeviceID != RelayDeviceID) // is not our relay device
				return false;

			List<string> checkedVariables = new List<string>();
			// Example with conditions [A=1, A=2, B=3] and an event where A=2 and B=3: at i=0 A=1
			// fails, but the last A condition is at index 1, so the loop goes on; at i=1 A passes
			// and is recorded; at i=2 B passes, so the result is true. If the event has A=3, the
			// check at i=1 fails with no earlier A recorded, and the result is false.
			for (int i = 0; i < Conditions.Count; i++)
			{
				SimpleCondition condition = Conditions[i];
				// The field check is tried first, and the property check is used only when it
				// returns null; a null from both counts as a failed condition.
				bool conditionOK = (SimpleConditionChecker.CheckField(ei, condition) ?? SimpleConditionChecker.CheckProperty(ei, condition)) == true;
				if (conditionOK)
				{
					if (!checkedVariables.Contains(condition.Variable))
						checkedVariables.Add(condition.Variable);
				}
				else // failed
				{
					// processing OR-conditions
					int last = Conditions.FindLastIndex(c => c.Variable == condition.Variable);
					// A failed condition ends the check only when it is the last one for its
					// variable and no earlier condition on that variable passed.
					if (last == i)
					{
						if (!checkedVariables.Contains(condition.Variable))
							return false; // all conditions with this variable are checked and false => fail
					}
				}
			}

			// Also reached with an empty condition list, so a step with no conditions accepts
			// every event from its device.
			return true;
		}

		#region Static

		public static bool TypeHasRelayDeviceParams(CameraEventType type)
		{
			return type == CameraEventType.RelayDeviceInputPort;
		}

		#endregion
	}
}
