/*
 * Lists six view commands: two zoom directions and four pan moves.
 */
namespace Mivolor.VMS
{
    public enum FishEyeAction
    {
        ZoomIn, 
        ZoomOut, 
        MoveRight,
        MoveLeft,
        MoveUp,
        MoveDown,
    }
}
