/*
 * Editor that loads an IExternalAction with SetValue and returns one from GetValue.
 */
namespace Mivolor.VMS
{
    public interface IExternalActionEditControl
    {
        void SetValue(IExternalAction action);
        IExternalAction GetValue();
    }
}
