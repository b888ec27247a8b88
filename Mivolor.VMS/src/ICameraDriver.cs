/*
 * Driver basics: settable connection parameters and Timeout, plus a read-only Connected flag.
 */
namespace Mivolor.VMS
{
    public interface ICameraDriver
    {
        ConnectionParams ConnectionParams { get; set; }
        int Timeout { get; set; }
        bool Connected { get; }
    }
}
