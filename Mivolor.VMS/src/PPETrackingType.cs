/*
 * Tracker choice: IoU 0, DeepSort 1, Simple 2, explicitly numbered.
 */
namespace Mivolor.VMS
{
    public enum PPETrackingType
    {
        IoU = 0,
        DeepSort = 1,
        Simple = 2
    }
}
