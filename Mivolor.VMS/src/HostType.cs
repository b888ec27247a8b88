/*
 * Two host kinds; Normal, value zero, is the default.
 */
namespace Mivolor.VMS
{
    public enum HostType
    {
        Normal,
        Limited,
    }
}
