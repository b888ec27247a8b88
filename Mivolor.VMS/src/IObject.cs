/*
 * Read-only Guid ID; used by the ID and predicate configuration lookups.
 */
using System;

namespace Mivolor.VMS
{
    public interface IObject
    {
        Guid ID { get; }
    }
}
