/*
 * Looks up variable values by type name or enum and substitutes them into text.
 */
namespace Mivolor.VMS
{
    public interface ICameraScriptContext
    {
        string GetValueAsString(string typeName);
        string GetValueAsString(CameraScriptVariableType type);

        string ReplaceVariablesWithValues(string text);
    }
}
