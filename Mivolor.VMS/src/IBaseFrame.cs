/*
 * Minimal frame contract: a length and a raw byte array.
 */
namespace Mivolor.VMS
{
    public interface IBaseFrame
    {
        int GetLength();
        byte[] GetData();
    }
}
