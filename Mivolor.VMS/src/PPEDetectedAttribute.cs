/*
 * A single attribute, RedHat, fixed explicitly at value zero.
 */
namespace Mivolor.VMS
{
    public enum PPEDetectedAttribute
    {
        RedHat = 0
    }
}
