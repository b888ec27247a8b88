/*
 * Bit flags: WriteRects | WriteHashes gives 3, meaning both are set.
 */
using System;

namespace Mivolor.VMS
{
    [Flags]
    public enum MotionIndexType
    {
        None = 0,
        WriteRects = 1,
        WriteHashes = 2
    }
}
