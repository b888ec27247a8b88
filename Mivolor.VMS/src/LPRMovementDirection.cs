/*
 * Vertical movement direction; Undefined is zero and so the default.
 */
namespace Mivolor.VMS
{
    public enum LPRMovementDirection
    {
        Undefined,
        BottomUp,
        TopDown
    }
}
