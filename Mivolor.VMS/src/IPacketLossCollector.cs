/*
 * Single parameterless callback, ProcessPacketLoss, for reporting packet loss.
 */
namespace Mivolor.VMS
{
    public interface IPacketLossCollector
    {
        void ProcessPacketLoss();
    }
}
