using System;
using System.Net.NetworkInformation;

namespace Mivolor.VMS
{
    /// <summary>
    /// Результат опроса сетевого устройства.
    /// </summary>
    [Serializable]
    public struct PingResult
    {
        public IPStatus Status { get; set; }
        /// <summary>
        /// Time of the round trip as reported with the ping status.
        /// </summary>
        public long RoundtripTime { get; set; }
    }
}
