/*
 * Network choice: Default is 0 and People2People is 1.
 */
namespace Mivolor.VMS
{
    public enum NNNetworkType
    {
        Default = 0,
        People2People = 1
    }
}
