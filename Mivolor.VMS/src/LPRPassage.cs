/*
 * Passage kind: None (zero), Entrance (one) or Exit (two).
 */
namespace Mivolor.VMS
{
    public enum LPRPassage
    {
        None,
        Entrance,
        Exit
    }
}
