/*
 * Counter modes numbered zero to three, PeopleAlg1 first and Transport last.
 */
namespace Mivolor.VMS
{
    public enum NNCounterMode
    {
        PeopleAlg1,
        PeopleAlg2,
        Heads,
        Transport
    }
}
