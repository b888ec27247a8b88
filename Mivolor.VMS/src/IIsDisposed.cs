/*
 * Exposes a read-only flag telling whether the object is disposed.
 */
namespace Mivolor.VMS
{
    public interface IIsDisposed
    {
        bool IsDisposed { get; }
    }
}
