/*
 * Decides whether a PPE camera event satisfies a script's list of simple conditions.
 * CheckEventInfo walks Conditions in order. For each one it asks the field checker, then the
 * property checker, then the local classifier-presence check, and uses the first non-null answer.
 * Conditions that share a Variable are alternatives, while different variables must all be
 * satisfied.
 */
using System;
using System.Collections.Generic;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraScriptPPEParams : CameraScriptParams
    {
        /// <summary>
        /// A condition whose Variable has this value goes to CheckClassifierTypePresence instead of
        /// the field or property checkers.
        /// </summary>
        public const string CheckClassifierTypePresenceName = "CheckClassifierTypePresence";

        //-------------------------------------------------------------------
        private List<SimpleCondition> _conditions = new List<SimpleCondition>();
        public List<SimpleCondition> Conditions
        {
            get
            {
                return _conditions;
            }
            set
            {
                // Null becomes an empty list, so CheckEventInfo can iterate Conditions without a
                // null check.
                _conditions = value ?? new List<SimpleCondition>();
            }
        }
        //-------------------------------------------------------------------

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public CameraScriptPPEParams()
            : base()
        {
        }

        /// <summary>
        /// Конструктор копирования
        /// </summary>
        /// <param name="parms">Копируемый объект</param>
        protected CameraScriptPPEParams(CameraScriptPPEParams parms)
            : base()
        {
            if (parms == null)
                throw new ArgumentNullException();

            Conditions = parms.Conditions.CloneAllItems();
        }


        /// <summary>
        /// The direct cast below relies on base.Equals returning true only for a
        /// CameraScriptPPEParams; an object of any other type would make the cast throw.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (base.Equals(obj) == false)
                return false;

            CameraScriptPPEParams other = (CameraScriptPPEParams)obj;

            return Conditions.AreItemsEqual(other.Conditions);
        }


        /// <summary>
        /// All instances of one runtime type share a hash, which stays consistent with Equals
        /// whatever conditions they hold.
        /// </summary>
        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }
        public override object Clone()
        {
            return new CameraScriptPPEParams(this);
        }


        public override bool IsTypeSupported(CameraEventType type)
        {
            return TypeHasPPEParams(type);
        }
        public override bool CheckEventInfo(CameraEventInfo eventInfo, List<object> advancedData)
        {
            var ppeEvent = eventInfo as PPEEventInfo;

            // Non-PPE events, and blobs whose IsOk is null, never match, whatever the conditions
            // are.
            if ((ppeEvent == null) || (ppeEvent.Blob.IsOk == null))
                return false;

            var variables = new List<string>();

            for (int i = 0; i < Conditions.Count; ++i)
            {
                var condition = Conditions[i];

                // A checker returns null when the condition is not its kind. If all three return
                // null, ok is null and the condition counts as failed.
                var ok = SimpleConditionChecker.CheckField(ppeEvent, condition) ??
                         SimpleConditionChecker.CheckProperty(ppeEvent, condition) ??
                         CheckClassifierTypePresence(ppeEvent, condition);

                if (ok == true)
                {
                    if (variables.Contains(condition.Variable) == false)
                    {
                        variables.Add(condition.Variable);
                    }
                }
                else
                {
                    // A failure is final only at the last condition for its variable, and only if
                    // no earlier condition for that variable passed. Example: [A fails, A passes,
                    // B passes] gives true; [A passes, B fails] gives false at B; an empty list
                    // gives true.
                    var lastVariableIndex = Conditions.FindLastIndex((c) => (c.Variable == condition.Variable));

                    if ((lastVariableIndex == i) && (variables.Contains(condition.Variable) == false))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public static bool TypeHasPPEParams(CameraEventType type)
        {
            return type.In(CameraEventType.PPEEvent);
        }


        private bool? CheckClassifierTypePresence(PPEEventInfo ppeEvent, SimpleCondition condition)
        {
            if (condition.Variable != CheckClassifierTypePresenceName)
                return null;

            PPEClassifierType type;
            if (Enum.TryParse(condition.Value, out type) == false)
                return false;

            // NotEqual checks MissingTypes, not mere absence from DetectedTypes. Operators other
            // than Equal and NotEqual fail, and so does a Value that TryParse cannot read.
            if (condition.Operator == SimpleConditionOperator.Equal)
            {
                return ppeEvent.Blob.ClassifierResult.DetectedTypes.Contains(type);
            }
            else if (condition.Operator == SimpleConditionOperator.NotEqual)
            {
                return ppeEvent.Blob.ClassifierResult.MissingTypes.Contains(type);
            }

            return false;
        }
    }
}
