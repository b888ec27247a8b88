/*
 * Script parameters for POS events, holding a list of simple conditions that are tested against a
 * PosEventInfo. Conditions that share a Variable are alternatives, and every distinct variable
 * must be satisfied. Clone deep-copies the list through the protected copy constructor.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	[Serializable]
	public class CameraScriptPosParams : CameraScriptParams
	{
		private List<SimpleCondition> _conditions = new List<SimpleCondition>();

		public List<SimpleCondition> Conditions
		{
			get
			{
				return _conditions;
			}
			set
			{
				// Assigning null stores an empty list, so readers never see a null Conditions.
				_conditions = (value ?? new List<SimpleCondition>());
			}
		}

		public CameraScriptPosParams()
		{
		}

		protected CameraScriptPosParams(CameraScriptPosParams parms)
		{
			if (parms == null)
			{
				throw new ArgumentNullException();
			}
			Conditions = parms.Conditions.CloneAllItems();
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
			{
				return false;
			}
			CameraScriptPosParams cameraScriptPosParams = (CameraScriptPosParams)obj;
			return Conditions.AreItemsEqual(cameraScriptPosParams.Conditions);
		}

		public override int GetHashCode()
		{
			// Hashing by type alone stays consistent with Equals, which compares list contents.
			return GetType().GetHashCode();
		}

		public override object Clone()
		{
			return new CameraScriptPosParams(this);
		}

		public override bool IsTypeSupported(CameraEventType type)
		{
			return TypeHasPosParams(type);
		}

		public override bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData)
		{
			PosEventInfo posEventInfo = eventInfo as PosEventInfo;
			if (posEventInfo == null)
			{
				return false;
			}
			List<string> list = new List<string>();
			for (int i = 0; i < Conditions.Count; i++)
			{
				SimpleCondition condition = Conditions[i];
				bool? flag = SimpleConditionChecker.CheckField(posEventInfo, condition) ?? SimpleConditionChecker.CheckProperty(posEventInfo, condition);
				// A null from both checkers counts as a failure. A failure returns false only when
				// it is the last condition for its variable and no earlier one for that variable
				// passed. For example, [A fails, A passes, B fails] returns false at B, while an
				// empty list returns true.
				if (flag ?? false)
				{
					if (!list.Contains(condition.Variable))
					{
						list.Add(condition.Variable);
					}
				}
				else if (Conditions.FindLastIndex((SimpleCondition c) => c.Variable == condition.Variable) == i && !list.Contains(condition.Variable))
				{
					return false;
				}
			}
			return true;
		}

		public static bool TypeHasPosParams(CameraEventType type)
		{
			return type == CameraEventType.POS;
		}
	}
}
