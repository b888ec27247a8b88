/*
 * Explicit codes run from 1 to 12, so default(LogMessageSource), which is 0, matches no named
 * source.
 */
using System.Reflection;

namespace Mivolor.VMS
{
    [Obfuscation(Exclude = true)]
    public enum LogMessageSource
    {
        Server = 1,
        Camera = 2,
        DiskWriter = 3,
        RemoteAccess = 4,
        DiskControl = 5,
        SequenceManager = 6,
        CameraManager = 7,
        User = 8,
        ScriptManager = 9,
        HttpServer = 10,
        DriveConnectionManager = 11,
        ScheduleManager = 12
    }
}
