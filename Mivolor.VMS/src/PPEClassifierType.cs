/*
 * Explicit classifier codes 0 to 24; the trailing comma after WorkJacket lets a new member be
 * appended without touching that line.
 */
namespace Mivolor.VMS
{
    public enum PPEClassifierType
    {
        /// <summary>
        /// Values are fixed explicitly, so 24 stays WorkJacket even if entries are reordered.
        /// </summary>
        HardHat = 0,
        SurgicalMask = 1,
        SafetyVest = 2,
        ProtectiveEyewear = 3,
        Respirator = 4,
        WorkGloves = 5,
        ProtectiveFootwear = 6,
        Overalls = 7,
        Earmuffs = 8,
        HardHatChinStrap = 9,
        WeldingHelmet = 10,
        SafetyHarness = 11,
        LaboratoryCoat = 12,
        MedicalGloves = 13,
        FaceShield = 14,
        SimpleOveralls = 15,
        DielectricGloves = 16,
        HeatProofOveralls = 17,
        HeatProofFaceShield = 18,
        SleevesNotRolledUp = 19,
        OverallsFastened = 20,
        BootsNotOverTrousers = 21,
        GlovesNotUnderOveralls = 22,
        GlovesAreNotCurved = 23,
        WorkJacket = 24,
    }
}
