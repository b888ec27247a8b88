/*
 * Carries a snapshot of used memory, processor time percentage, and free and total physical and
 * virtual memory. Clone copies each value through a private constructor that throws
 * ArgumentNullException on a null source.
 */
using System;

namespace Mivolor.VMS
{
	[Serializable]
	public sealed class ServerStatus : ICloneable
	{
		public long UsedMemory { get; set; }
		public int PercentProcessorTime { get; set; }
		public long FreePhysicalMemory { get; set; }
		public long FreeVirtualMemory { get; set; }
		public long TotalPhysicalMemory { get; set; }
		public long TotalVirtualMemory { get; set; }

        public ServerStatus() { }

        /// <summary>
        /// Every property must be copied here, because Clone relies on this constructor alone.
        /// </summary>
        private ServerStatus(ServerStatus serverStatus)
        {
            if(serverStatus == null)
            {
                throw new ArgumentNullException();
            }

            UsedMemory = serverStatus.UsedMemory;
            PercentProcessorTime = serverStatus.PercentProcessorTime;
            FreePhysicalMemory = serverStatus.FreePhysicalMemory;
            FreeVirtualMemory = serverStatus.FreeVirtualMemory;
            TotalPhysicalMemory = serverStatus.TotalPhysicalMemory;
            TotalVirtualMemory = serverStatus.TotalVirtualMemory;
        }

        public object Clone()
        {
            return new ServerStatus(this);
        }
	}
}
