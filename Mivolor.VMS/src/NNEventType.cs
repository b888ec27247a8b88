/*
 * Explicit codes 0 to 8, so reordering members in source keeps each number unchanged.
 */
namespace Mivolor.VMS
{
    public enum NNEventType
    {
        LineCross = 0,
        ZoneMovement = 1,
        ZoneLongStay = 2,
        FireDetected = 3,
        SmokeDetected = 4,
        ZoneEntrance = 5,
        ZoneExit = 6,
        StaffZoneActive = 7,
        StaffZoneInactive = 8
    }
}
