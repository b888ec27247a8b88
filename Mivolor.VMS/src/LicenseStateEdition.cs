/*
 * Six editions numbered zero to five, Standard first and Complete last.
 */
namespace Mivolor.VMS
{
    public enum LicenseStateEdition
    {
        Standard,
        Lite,
        Professional,
        Enterprise,
        Corporate,
        Complete
    }
}
