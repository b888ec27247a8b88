/*
 * Two states; Active is zero and therefore the default.
 */
namespace Mivolor.VMS
{
    public enum InactivityState
    {
        Active,
        Inactive
    }
}
