/*
 * A named object that also carries the Guid of its group.
 */
using System;

namespace Mivolor.VMS
{
    public interface IGroupedObject : INamedObject
    {
        Guid GroupID { get; set; }
    }
}
