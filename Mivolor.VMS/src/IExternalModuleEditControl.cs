/*
 * Editor pairing SetValue and GetValue for an IExternalModule.
 */
namespace Mivolor.VMS
{
    public interface IExternalModuleEditControl
    {
        void SetValue(IExternalModule module);
        IExternalModule GetValue();
    }
}
