/*
 * Converts SimpleConditionOperator values to and from localized display text taken from the
 * project resources. FromUserString loops over every enum value and compares its ToUserString text
 * with the input, ignoring case under the current culture, so both methods depend on the same
 * resource strings.
 */
using System;

namespace Mivolor.VMS
{
	public static class SimpleConditionOperatorExtension
	{
		public static string ToUserString( this SimpleConditionOperator oper )
		{
			if ( oper == SimpleConditionOperator.Equal )
				return Properties.Resources.SimpleConditionOperator_Equal;
			if ( oper == SimpleConditionOperator.NotEqual )
				return Properties.Resources.SimpleConditionOperator_NotEqual;
			if ( oper == SimpleConditionOperator.Greater )
				return Properties.Resources.SimpleConditionOperator_Greater;
			if ( oper == SimpleConditionOperator.GreaterOrEqual )
				return Properties.Resources.SimpleConditionOperator_GreaterOrEqual;
			if ( oper == SimpleConditionOperator.Less )
				return Properties.Resources.SimpleConditionOperator_Less;
			if ( oper == SimpleConditionOperator.LessOrEqual )
				return Properties.Resources.SimpleConditionOperator_LessOrEqual;
			// Any value not listed above gets the placeholder "?".
			return "?";
		}

		public static SimpleConditionOperator? FromUserString( string userString )
		{
			// Returns the first matching enum value, or null when no text matches; a null input
			// matches nothing unless some operator's text is also null.
			foreach ( SimpleConditionOperator oper in Enum.GetValues( typeof( SimpleConditionOperator ) ) )
				if ( string.Compare( oper.ToUserString(), userString, StringComparison.CurrentCultureIgnoreCase ) == 0 )
					return oper;
			return null;
		}
	}
}
