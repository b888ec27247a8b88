/*
 * Five event codes fixed at one through five, so default(GateEventType), zero, matches none.
 */
namespace Mivolor.VMS
{
    public enum GateEventType
    {
        Event1 = 0x1,
        Event2 = 0x2,
        Event3 = 0x3,
        Event4 = 0x4,
        Event5 = 0x5,
    }
}
