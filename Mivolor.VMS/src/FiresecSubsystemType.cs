/*
 * Names four subsystem kinds; System is zero and so the default.
 */
namespace Mivolor.VMS
{
    public enum FiresecSubsystemType
    {
        System,
        Common,
        Security,
        ACS
    }
}
