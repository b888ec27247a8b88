using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;


namespace Mivolor.VMS
{
    /// <summary>
    /// Camera predefined list of addresses for scan.
    /// </summary>
    [Serializable]
    public class CameraScanParams : ICloneable
    {
        # region Properties

        /// <summary>
        /// Gets or sets the list of hosts to scan.
        /// </summary>
        public List<string> Addresses
        {
            get { return _addresses; }
            set { _addresses = value ?? new List<string>(); }
        }

        /// <summary>
        /// Gets or sets the collection of ports.
        /// </summary>
        public List<int> Ports
        {
            get { return _ports; }
            set { _ports = value ?? new List<int>(); }
        }

        /// <summary>
        /// Gets or sets the collection of credentials.
        /// </summary>
        public List<NamePasswordPair> Credentials
        {
            get { return _credentials; }
            set { _credentials = value ?? new List<NamePasswordPair>(); }
        }

        /// <summary>
        /// Gets or sets the host.
        /// </summary>
        public Guid HostID { get; set; }

        /// <summary>
        /// Gets or sets the value that indicates whether already added cameras should be excluded from scanning.
        /// </summary>
        public bool ExcludeAlreadyAdded { get; set; }

        /// <summary>
        /// Gets true if net discover mode is on.
        /// </summary>
        public bool UseDiscover
        {
            // An empty address list switches scanning to network discovery, so clearing Addresses
            // changes the scan mode.
            get { return Addresses.Count == 0; }
        }

        # endregion

        private List<string> _addresses = new List<string>();
        private string _addressTo = string.Empty;
        private List<int> _ports = new List<int>();
        private List<NamePasswordPair> _credentials = new List<NamePasswordPair>();

        public CameraScanParams()
            : base()
        {
        }

        protected CameraScanParams(CameraScanParams csp)
        {
            if (csp == null)
            {
                throw new ArgumentNullException();
            }

            foreach (var item in csp.Addresses)
            {
                Addresses.Add(item);
            }

            foreach (var item in csp.Ports)
            {
                Ports.Add(item);
            }

            foreach (var item in csp.Credentials)
            {
                // Credentials are cloned per item so that the copy shares no NamePasswordPair
                // objects with the source. Addresses and ports are value copies.
                Credentials.Add((NamePasswordPair)item.Clone());
            }

            HostID = csp.HostID;
            ExcludeAlreadyAdded = csp.ExcludeAlreadyAdded;
        }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        public virtual object Clone()
        {
            return new CameraScanParams(this);
        }

        /// <summary>
        /// Sets the property Addresses from the range of ip addresses startAddress - endAddress.
        /// </summary>
        public void SetAddressesFromRange(IPAddress startAddress, IPAddress endAddress)
        {
            Addresses = AddressRangeToAddressList(startAddress, endAddress);
        }

        /// <summary>
        /// Returns a list of addresses from from the range of ip addresses startAddress - endAddress.
        /// </summary>
        public static List<string> AddressRangeToAddressList(IPAddress startAddress, IPAddress endAddress)
        {
            if (startAddress == null || endAddress == null)
            {
                throw new ArgumentNullException();
            }

            // Only IPv4 is accepted; any other address family throws ArgumentOutOfRangeException.
            if (startAddress.AddressFamily != AddressFamily.InterNetwork || endAddress.AddressFamily != AddressFamily.InterNetwork)
            {
                // In other cases it's not supported yed
                throw new ArgumentOutOfRangeException();
            }

            // The addresses become host-order integers so the loop can count through them. When
            // start is greater than end, the result is an empty list.
            var start = IpToUint(startAddress.GetAddressBytes());
            var end = IpToUint(endAddress.GetAddressBytes());
            var ret = new List<string>();

            for (var i = start; i <= end; i++)
            {
                var ipAddress = new IPAddress(ReverseBytesArray(i));

                var bytes = ipAddress.GetAddressBytes();

                switch (bytes[bytes.Length - 1])
                {
                    // Skip IP addresses ending in 0 or 255.
                    case 0:
                    case 255:
                    {
                        continue;
                    }
                }

                ret.Add(ipAddress.ToString());
            }

            return ret;
        }

        private static uint ReverseBytesArray(uint ip)
        {
            var bytesIp = BitConverter.GetBytes(ip);
            Array.Reverse(bytesIp);
            return (uint)BitConverter.ToInt32(bytesIp, 0);
        }

        private static uint IpToUint(byte[] ipBytes)
        {
            var byteConverter = new ByteConverter();

            uint ip = 0;
            var shift = 24; // indicates number of bits left for shifting

            foreach (var b in ipBytes)
            {
                // While ip is still 0 the leading byte is shifted into place. Leading zero octets
                // keep ip at 0, so the next byte is shifted by the same remaining amount; this is
                // sound only because shift still drops by 8 on each pass.
                if (ip == 0)
                {
                    ip = (uint)byteConverter.ConvertTo(b, typeof(uint)) << shift;
                    shift -= 8;
                    continue;
                }

                if (shift >= 8)
                {
                    ip += (uint)byteConverter.ConvertTo(b, typeof(uint)) << shift;
                }
                else
                {
                    ip += (uint)byteConverter.ConvertTo(b, typeof(uint));
                }

                shift -= 8;
            }

            return ip;
        }
    }
}
