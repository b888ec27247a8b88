/*
 * Pairs a script variable type with a value and renders the value as text, preferring a
 * preformatted string when one was supplied.
 */
using System;
using System.Globalization;

namespace Mivolor.VMS
{
	[Serializable]
	public class CameraScriptVariableValue
	{
		public CameraScriptVariableValue(CameraScriptVariableType type, object value)
		{
			Type = type;
			Value = value;
			_formatedValue = null;
		}

		public CameraScriptVariableValue(CameraScriptVariableType type, object value, string formatedValue)
		{
			Type     = type;
			Value    = value;
			_formatedValue = formatedValue;
		}

		public readonly CameraScriptVariableType Type;

		public readonly object Value;

		public string GetValueAsString()
		{
			if (_formatedValue != null)
			{
				return _formatedValue;
			}
			if (Value == null)
			{
				return string.Empty;
			}
			if (Value is string)
			{
				return (string)Value;
			}
			// Float, double and decimal values use the invariant culture, so 1.5 prints as "1.5"
			// on every locale; other types use their own ToString.
			if (Value is float)
			{
				return ((float)Value).ToString(CultureInfo.InvariantCulture);
			}
			if (Value is double)
			{
				return ((double)Value).ToString(CultureInfo.InvariantCulture);
			}
			if (Value is decimal)
			{
				return ((decimal)Value).ToString(CultureInfo.InvariantCulture);
			}
			return Value.ToString();
		}

		private string _formatedValue;
	}
}
