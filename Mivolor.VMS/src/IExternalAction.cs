/*
 * A named action run against a script context, with its own editor control.
 */
namespace Mivolor.VMS
{
    public interface IExternalAction : INamed
    {
        void Execute(ICameraScriptContext context);
        IExternalActionEditControl GetEditControl();
    }
}
