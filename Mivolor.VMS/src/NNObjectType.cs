/*
 * Two serializable enums, one of groups and one of finer object types, both starting at Person = 0
 * and counting up implicitly.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public enum NNObjectGroupType
    {
        Person = 0,
        Transport,
        Bird,
        Animal,
        Fire,
        Smoke,
        External,
        /// <summary>
        /// Implicit numbering makes Head 7 here.
        /// </summary>
        Head
    }

    [Serializable]
    public enum NNObjectType
    {
        Person = 0,
        Bicycle,
        Car,
        Motorbike,
        Aeroplane,
        Bus,
        Train,
        Truck,
        Boat,
        Bird,
        Cat,
        Dog,
        Horse,
        Sheep,
        Cow,
        Elephant,
        Bear,
        Zebra,
        Giraffe,
        Suitcase,
        Fire,
        Smoke,
        /// <summary>
        /// Implicit numbering gives Fire 20, Smoke 21, External 22 and Head 23.
        /// </summary>
        External,
        Head
    }
}
