/*
 * Lists fisheye view layouts; None, value zero, is the default.
 */
namespace Mivolor.VMS
{
    public enum FishEyeMode
    {
        None,
        S2_180,
        S4_90, 
        S1_90,
    }
}
