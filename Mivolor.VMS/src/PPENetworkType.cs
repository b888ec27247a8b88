/*
 * Two network types: Type1 is 0 and Type2 is 1.
 */
namespace Mivolor.VMS
{
    public enum PPENetworkType
    {
        Type1 = 0,
        Type2 = 1
    }
}
