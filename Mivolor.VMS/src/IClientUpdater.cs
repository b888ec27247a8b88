/*
 * GetNextData returns successive byte arrays; Close ends the session.
 */
namespace Mivolor.VMS
{
    public interface IClientUpdater
    {
        byte[] GetNextData();
        void Close();
    }
}
