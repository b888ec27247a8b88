/*
 * Permission outcome; Undefined is zero, then Granted and Denied.
 */
namespace Mivolor.VMS
{
    public enum LPRPassagePermission
    {
        Undefined,
        Granted,
        Denied
    }
}
