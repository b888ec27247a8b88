/*
 * Motion detector choice: None (zero), Server (one) or Camera (two).
 */
using System.Reflection;

namespace Mivolor.VMS
{
    [Obfuscation(Exclude = true)]
    public enum MotionDetectorType
    {
        None,
        Server,
        Camera
    }
}
