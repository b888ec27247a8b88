/*
 * Collects test signals: errors, close, frames, and packet loss from its base.
 */
namespace Mivolor.VMS
{
    public interface ICameraTestDataCollector : IPacketLossCollector
    {
        void ProcessError();
        void ProcessClose();
        void ProcessFrame(IBaseFrame frame);
    }
}
