/*
 * Plugin identity (ID, Name, Description), plus Initialize with an IApiContext and Free.
 */
using System;

namespace Mivolor.VMS
{
    public interface IPlugin
    {
        Guid ID { get; }
        string Name { get; }
        string Description { get; }
        void Initialize(IApiContext context);
        void Free();
    }
}
