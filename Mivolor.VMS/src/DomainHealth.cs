using System;
using System.Collections.Generic;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    /// <summary>
    /// Health of every server in a domain; the list is never null.
    /// </summary>
    [Serializable]
    public sealed class DomainHealth : ICloneable
    {
        private List<ServerHealth> _serverHealths = new List<ServerHealth>();

        public List<ServerHealth> ServerHealths
        {
            get { return _serverHealths; }
            set { _serverHealths = value ?? new List<ServerHealth>();  }
        }

        public DomainHealth()
        {
        }

        public DomainHealth(DomainHealth domainHealth)
        {
            if (domainHealth == null)
                throw new ArgumentNullException();

            // Copies each item, so later changes to the source do not reach the copy.
            ServerHealths = domainHealth.ServerHealths.CloneAllItems();
        }

        public object Clone()
        {
            return new DomainHealth(this);
        }
    }
}
