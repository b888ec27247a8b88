/*
 * Four rotations in quarter turns; None is zero and Degree270 is three.
 */
namespace Mivolor.VMS
{
    public enum ImageRotation
    {
        None,
        Degree90,
        Degree180,
        Degree270
    }
}
