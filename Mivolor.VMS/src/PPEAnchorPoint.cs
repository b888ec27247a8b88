/*
 * Eight explicit anchor positions, 0 to 7: center, edges, center point and four corners.
 */
namespace Mivolor.VMS
{
    public enum PPEAnchorPoint
    {
        Center = 0,
        Upper = 1,
        Bottom = 2,
        CenterPoint = 3,
        UpperLeftAngle = 4,
        UpperRightAngle = 5,
        BottomLeftAngle = 6,
        BottomRightAngle = 7
    }
}
