/*
 * Read-only view of one script run: the script ID, the triggering event and a variable list such
 * as the one CreateVariables builds, with lookups by variable type or by name and %Variable% token
 * substitution in text.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Mivolor.VMS
{
	[Serializable]
	public class CameraScriptContext : ICameraScriptContext
	{
		/// <summary>
		/// Held by reference, not copied, so later changes to the caller's list show up here.
		/// </summary>
		private List<CameraScriptVariableValue> _variables;
		private Guid _scriptId;
		private CameraEvent _cameraEvent;

		public Guid ScriptID
		{
			get { return _scriptId; }
		}

		public CameraEvent Event
		{
			get { return _cameraEvent; }
		}

		public CameraScriptContext(Guid scriptId, CameraEvent cameraEvent, List<CameraScriptVariableValue> variables)
		{
			if(cameraEvent == null || variables == null) 
				throw new ArgumentNullException();

			_scriptId = scriptId;
			_cameraEvent = cameraEvent;
			_variables = variables;
		}

		#region ICameraScriptContext Members

		/// <summary>
		/// Strips every '%' and parses the name ignoring case, so "%CameraName%" and "cameraname"
		/// find the same variable; a name that does not parse gives null.
		/// </summary>
		public object GetValue(string typeName)
		{
			typeName = (typeName ?? string.Empty).Replace("%", string.Empty);
			CameraScriptVariableType type;
			if(Enum.TryParse(typeName, true, out type))
				return GetValue(type);

			return null;
		}

		/// <summary>
		/// Returns the first entry of that type; with none it returns null.
		/// </summary>
		public object GetValue(CameraScriptVariableType type)
		{
			foreach (var variableValue in _variables)
				if(variableValue.Type == type) 
					return variableValue.Value;

			return null;
		}

		public string GetValueAsString(string typeName)
		{
			typeName = (typeName ?? string.Empty).Replace("%", string.Empty);
			CameraScriptVariableType type;
			if(Enum.TryParse(typeName, true, out type))
				return GetValueAsString(type);

			return string.Empty;
		}

		public string GetValueAsString(CameraScriptVariableType type)
		{
			foreach (var variableValue in _variables) 
				if(variableValue.Type == type) 
					return variableValue.GetValueAsString();

			return string.Empty;
		}

		/// <summary>
		/// Applies every variable in list order, case-insensitively; a null text throws.
		/// </summary>
		public string ReplaceVariablesWithValues(string text)
		{
			if(text == null) throw new ArgumentNullException();
			var result = text;
			foreach (var variableValue in _variables) 
				result = result.Replace("%" + variableValue.Type + "%", variableValue.GetValueAsString(), StringComparison.OrdinalIgnoreCase);

			return result;
		}

		#endregion
	}
}
