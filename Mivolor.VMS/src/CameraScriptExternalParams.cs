/*
 * Script parameters that match external events against a list of SimpleCondition entries.
 * IsTypeSupported accepts only CameraEventType.External. CheckEventInfo tests each condition
 * against the event's fields or properties. The Conditions list is never null, because the setter
 * swaps null for an empty list, and the copy constructor fills it from CloneAllItems instead of
 * sharing the source list.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	[Serializable]
	public class CameraScriptExternalParams : CameraScriptParams
	{
		public List<SimpleCondition> Conditions
		{
			get
			{
				return _conditions;
			}
			set
			{
				_conditions = (value ?? new List<SimpleCondition>());
			}
		}

		private List<SimpleCondition> _conditions = new List<SimpleCondition>();

		public CameraScriptExternalParams()
		{
		}

		protected CameraScriptExternalParams(CameraScriptExternalParams parms)
		{
			if (parms == null)
			{
				throw new ArgumentNullException();
			}
			Conditions = parms.Conditions.CloneAllItems();
		}

		/// <summary>
		/// Conditions are compared with AreItemsEqual only after base.Equals has accepted obj.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
			{
				return false;
			}
			CameraScriptExternalParams cameraScriptExternalParams = (CameraScriptExternalParams)obj;
			return Conditions.AreItemsEqual(cameraScriptExternalParams.Conditions);
		}

		/// <summary>
		/// Hashes the runtime type alone, so all instances of this class collide, but equal objects
		/// still agree.
		/// </summary>
		public override int GetHashCode()
		{
			return GetType().GetHashCode();
		}

		public override object Clone()
		{
			return new CameraScriptExternalParams(this);
		}

		public override bool IsTypeSupported(CameraEventType type)
		{
			return TypeHasExternalParams(type);
		}

		/// <summary>
		/// Conditions that name the same Variable act as alternatives, and different variables must
		/// all pass. A variable fails only at its last condition, and only when none of its earlier
		/// conditions passed. If the event is not an ExternalEventInfo the method returns false; an
		/// empty Conditions list returns true.
		/// </summary>
		public override bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData)
		{
			ExternalEventInfo externalEventInfo = eventInfo as ExternalEventInfo;
			if (externalEventInfo == null)
			{
				return false;
			}
			List<string> list = new List<string>();
            for (int num = 0; num < Conditions.Count; num++)
            {
                var condition = Conditions[num];
                // A null from CheckField falls back to CheckProperty, and if both return null the
                // condition counts as failed.
                bool? flag = SimpleConditionChecker.CheckField(externalEventInfo, condition) ??
                             SimpleConditionChecker.CheckProperty(externalEventInfo, condition);
                // Example with conditions A (index 0), A (index 1) and B (index 2): if index 0
                // fails, index 0 is not A's last condition, so the loop goes on. If index 1 also
                // fails, it is A's last condition and A is not in the list, so the method returns
                // false. If index 0 had passed, A would be recorded in the list and the failure at
                // index 1 would be ignored.
                if (flag ?? false)
                {
                    if (!list.Contains(condition.Variable))
                    {
                        list.Add(condition.Variable);
                    }
                }
                else if (Conditions.FindLastIndex((SimpleCondition c) => c.Variable == condition.Variable) == num && !list.Contains(condition.Variable))
                {
                    return false;
                }
            }
            return true;
		}

		public static bool TypeHasExternalParams(CameraEventType type)
		{
			return type == CameraEventType.External;
		}
	}
}
