/*
 * Reads one Frame per call, with speed control, Ping and Close.
 */
namespace Mivolor.VMS
{
    public interface IArchiveReader
    {
        void SetSpeed(double speed);
        Frame Read();
        void Close();        
        void Ping();
    }
}
