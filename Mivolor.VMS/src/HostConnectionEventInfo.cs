/*
 * Holds the ID and name of a host for a camera event that records a host connecting or losing its
 * connection. The copy constructor that Clone uses copies both values. The name is used as both
 * the short and the long description.
 */
using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Наследник класса <see cref="CameraEventInfo"/>
    /// для фиксации связи и потери связи с хостом.
    /// </summary>
    [Serializable]
    public class HostConnectionEventInfo : CameraEventInfo
    {
        private string _hostName = string.Empty;

        public Guid HostID { get; set; }
        public string HostName
        {
            get { return _hostName; }
            // A null name is stored as an empty string, so the description methods never return
            // null.
            set { _hostName = value ?? string.Empty; }
        }


        public HostConnectionEventInfo()
        {
        }

        public HostConnectionEventInfo(Guid hostId, string hostName)
        {
            HostID = hostId;
            HostName = hostName;
        }

        /// <summary>
        /// The base constructor runs first and throws ArgumentNullException when info is null.
        /// </summary>
        public HostConnectionEventInfo(HostConnectionEventInfo info)
            : base(info)
        {
            if (info == null)
                throw new ArgumentNullException();

            HostID = info.HostID;
            HostName = info.HostName;
        }


        public override object Clone()
        {
            return new HostConnectionEventInfo(this);
        }

        public override string GetShortUserDescription()
        {
            return HostName;
        }

        public override string GetLongUserDescription()
        {
            return HostName;
        }

        public override string GetCsvDescription()
        {
            // For a host named Server1, this gives "HostID=" followed by the ID in Guid format,
            // then ";HostName=Server1".
            return string.Format("HostID={0};HostName={1}", HostID, HostName);
        }
    }
}
