/*
 * Holds one condition as a variable name, an operator and a value. Null strings are stored as
 * empty strings. Clone copies all three fields through the public copy constructor.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class SimpleCondition : ICloneable
    {
        public string Variable
        {
            get { return _variable; }
            set { _variable = (value != null) ? value : String.Empty; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = (value != null) ? value : String.Empty; }
        }

        public SimpleConditionOperator Operator { get; set; }

        private string _variable = String.Empty;
        private string _value = String.Empty;

        public SimpleCondition()
        { }

        public SimpleCondition(SimpleCondition condition)
        {
			if (condition == null)
				throw new ArgumentNullException();

            Variable = condition.Variable;
            Value = condition.Value;
            Operator = condition.Operator;
        }

        public object Clone()
        {
            return new SimpleCondition(this);
        }
    }
}
