/*
 * Client kind of a logged user, numbered from PC, zero, to Rtsp, four.
 */
using System.Reflection;

namespace Mivolor.VMS
{
    [Obfuscation(Exclude = true)]
    public enum LoggedUserType
    {
        PC,
        Web,
        Mobile,
        PCSecure,
        Rtsp
    }
}
