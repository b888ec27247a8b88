/*
 * Holds the conditions a Sigur event must meet for a camera script, and checks an incoming event
 * against them. Conditions that name the same variable act as alternatives: one passing is enough.
 * Each distinct variable must be satisfied, so the groups are combined with AND. CheckEventInfo
 * walks the list once and decides each variable's group when it reaches that variable's last
 * condition. Copies, equality and hashing follow the pattern of the other parameter classes.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
	[Serializable]
	public class CameraScriptSigurParams : CameraScriptParams
	{
		#region ================== PUBLIC ==================

		public List<SimpleCondition> Conditions
		{
			get { return _conditions; }
			// A null assignment becomes an empty list, so Conditions is never null and
			// CheckEventInfo can iterate without a check.
			set { _conditions = value ?? new List<SimpleCondition>(); }
		}

		#endregion

		#region ================== PRIVATE ==================

		private List<SimpleCondition> _conditions = new List<SimpleCondition>();

		#endregion

		#region ================== PUBLIC ==================

		public CameraScriptSigurParams()
		{

		}

		protected CameraScriptSigurParams(CameraScriptSigurParams parms)
		{
			if (parms == null)
				throw new ArgumentNullException();

			// The copy gets its list from CloneAllItems instead of holding a reference to the
			// source's list.
			this.Conditions = parms.Conditions.CloneAllItems();
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;

			var temp = (CameraScriptSigurParams)obj;
			return Conditions.AreItemsEqual(temp.Conditions);
		}

		public override int GetHashCode()
		{
			// The hash depends only on the runtime type, so it stays consistent with Equals
			// whatever the conditions hold.
			return this.GetType().GetHashCode();
		}

		public override object Clone()
		{
			return new CameraScriptSigurParams(this);
		}

		public override bool IsTypeSupported(CameraEventType type)
		{
			return TypeHasSigurParams(type);
		}

		public override bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData)
		{
			// Only SigurEventInfo can satisfy these parameters; any other event type, or null,
			// gives false.
			var sigurInfo = eventInfo as SigurEventInfo;
			if (sigurInfo == null)
				return false;

			// Holds the variables that already have at least one passing condition.
			var checkedVariables = new List<string>();
			for (var i = 0; i < Conditions.Count; i++)
			{
				var condition = Conditions[i];
				// A null result from CheckField counts as a failed condition.
				if (SimpleConditionChecker.CheckField(sigurInfo, condition).GetValueOrDefault(false))
				{
					if (!checkedVariables.Contains(condition.Variable))
						checkedVariables.Add(condition.Variable);
				}
				else
				{
					// A failure is final only at the last condition for its variable, and only if
					// no earlier one passed. With [A=1, A=2, B=3] and an event with A=2 and B=3:
					// i=0 fails but is not A's last, i=1 passes, i=2 passes, so the result is
					// true. If B fails at i=2, that is B's last condition with no pass, so the
					// result is false.
					if (Conditions.FindLastIndex(c => c.Variable == condition.Variable) == i)
					{
						if (!checkedVariables.Contains(condition.Variable))
							return false;
					}
				}
			}

			// An empty condition list also reaches this line, so it accepts every Sigur event.
			return true;
		}

		public static bool TypeHasSigurParams(CameraEventType type)
		{
			return (type == CameraEventType.Sigur);
		}

		#endregion

	}
}
