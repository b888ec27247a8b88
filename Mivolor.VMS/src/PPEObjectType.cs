/*
 * Five object codes, Person 0 through Phone 4, set explicitly.
 */
namespace Mivolor.VMS
{
    public enum PPEObjectType
    {
        Person = 0,

        Weapon = 1,

        Smoke = 2,

        Fire = 3,

        Phone = 4,
    }
}
