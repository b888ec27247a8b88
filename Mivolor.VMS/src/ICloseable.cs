/*
 * Single-method contract for objects that can be closed.
 */
namespace Mivolor.VMS
{
    public interface ICloseable
    {
        void Close();
    }
}
