/*
 * Carries the Guid of the host an object belongs to.
 */
using System;

namespace Mivolor.VMS
{
    public interface IHosted
    {
        Guid HostID { get; set; }
    }
}
