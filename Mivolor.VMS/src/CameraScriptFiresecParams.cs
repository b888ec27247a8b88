/*
 * Trigger parameters for Firesec events: a list of simple conditions checked against a
 * FiresecEventInfo to decide whether the event matches.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	[Serializable]
	public class CameraScriptFiresecParams : CameraScriptParams
	{
		public List<SimpleCondition> Conditions
		{
			get { return _conditions; }
			set { _conditions = value ?? new List<SimpleCondition>(); }
		}
		private List<SimpleCondition> _conditions = new List<SimpleCondition>();

		public CameraScriptFiresecParams() { }

		protected CameraScriptFiresecParams(CameraScriptFiresecParams parms)
		{
			if (parms == null)
				throw new ArgumentNullException();

			Conditions = parms.Conditions.CloneAllItems();
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;

			var parms = (CameraScriptFiresecParams)obj;
			return Conditions.AreItemsEqual(parms.Conditions);
		}

		/// <summary>
		/// Every instance of this type gets the same hash, which stays consistent with Equals
		/// whatever the conditions hold.
		/// </summary>
		public override int GetHashCode()
		{
			return GetType().GetHashCode();
		}

		public override object Clone()
		{
			return new CameraScriptFiresecParams(this);
		}

		public override bool IsTypeSupported(CameraEventType type) { return TypeHasFiresecParams(type); }

		/// <summary>
		/// Conditions sharing a Variable are ORed and different Variables are ANDed: a variable
		/// fails only at its last condition, if none of its conditions has matched. Example: X
		/// fails, X matches, Y matches gives true; a lone Y that fails gives false. An empty list
		/// passes, and info of any other type fails.
		/// </summary>
		public override bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData)
		{
			var firesecEventInfo = eventInfo as FiresecEventInfo;
			if (firesecEventInfo == null)
				return false;

			var variablesChecked = new List<string>();
			for (int i = 0; i < Conditions.Count; i++)
			{
				var condition = Conditions[i];

				// A null result from either checker counts as no match.
				if (SimpleConditionChecker.CheckField(firesecEventInfo, condition) == true || 
						SimpleConditionChecker.CheckProperty(firesecEventInfo, condition) == true)
				{
					// ReSharper disable PossibleNullReferenceException
					if (!variablesChecked.Contains(condition.Variable))
						variablesChecked.Add(condition.Variable);
					// ReSharper restore PossibleNullReferenceException
				}
				else if (Conditions.FindLastIndex(c => c.Variable == condition.Variable) == i)
					if (!variablesChecked.Contains(condition.Variable)) return false;
			}

			return true;
		}

		public static bool TypeHasFiresecParams(CameraEventType type)
		{
			return type == CameraEventType.Firesec;
		}
	}
}
