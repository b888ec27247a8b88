/*
 * Explicit event codes 0 to 12; StaffZoneActive and StaffZoneInactive are 2 and 3 here, not the 7
 * and 8 used in NNEventType.
 */
namespace Mivolor.VMS
{
    public enum PPEEventType
    {
        HumanInZone = 0,
        SafetyViolation = 1,
        StaffZoneActive = 2,
        StaffZoneInactive = 3,
        WeaponDetected = 4,
        SmokeDetected = 5,
        FireDetected = 6,
        PackageDetected = 7,
        PhoneEmerged = 8,
        PhoneLost = 9,
        PeopleActionDetected = 10,
        PeopleActionResolved = 11,
        PeopleFallDetected = 12
    }
}
