/*
 * Three modes, PeopleAlg1 zero to Heads two, with the same names and numbers as NNCounterMode's
 * first three.
 */
namespace Mivolor.VMS
{
    public enum NNStaffControlMode
    {
        PeopleAlg1,
        PeopleAlg2,
        Heads
    }
}
