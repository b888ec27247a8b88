using System;
using System.Runtime.Serialization;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    /// <summary>
    /// Health snapshot of one server host. Its arrays are kept non-null for callers, and the value
    /// list is copied rather than edited in place.
    /// </summary>
    [Serializable]
    public class ServerHealth : ICloneable
    {
        private Guid[] _errorCameraIds = new Guid[0];
        private Version _version;
        private ServerHealthValue[] _values;

        public Guid                 HostID             { get; set; }
        public DateTime             StartTime          { get; set; }
        public DateTime             StatusTime         { get; set; }
        public Version              Version
        {
            get { return _version; }
            set
            {
                _version = value;
            }
        }

        public bool                 IsAvailable        { get; set; }
        public int                  CameraCount        { get; set; }
        public bool                 IsArchiveOk        { get; set; }
        public int                  ArchiveDepthBaseStream          { get; set; }

        public Guid[] ErrorCameraIDs
        {
            get { return _errorCameraIds; }
            set { _errorCameraIds = value ?? new Guid[0]; }
        }

        /// <summary>
        /// Lazily replaces null, because serialization can leave _values as null (see
        /// OnSerializingMethod).
        /// </summary>
        public ServerHealthValue[] Values
        {
            get
            {
                if (_values == null)
                    _values = new ServerHealthValue[0];

                return _values;
            }
            set { _values = value ?? new ServerHealthValue[0]; }
        }

        /// <summary>
        /// Reads the field directly; the setter and OnDeserialized keep it non-null.
        /// </summary>
        public int ErrorCameraCount
        {
            get
            {
                return _errorCameraIds.Length;
            }
        }

        public ServerHealth()
        {
        }

        public ServerHealth(ServerHealth serverHealth)
        {
            if (serverHealth == null)
                throw new ArgumentNullException();

            HostID                  = serverHealth.HostID;
            StartTime               = serverHealth.StartTime;
            StatusTime              = serverHealth.StatusTime;
            // Version is cloned rather than shared with the source.
            Version                 = serverHealth.Version != null ? (Version) serverHealth.Version.Clone() : null;
            IsAvailable             = serverHealth.IsAvailable;
            CameraCount             = serverHealth.CameraCount;
            IsArchiveOk             = serverHealth.IsArchiveOk;
            ArchiveDepthBaseStream  = serverHealth.ArchiveDepthBaseStream;
            ErrorCameraIDs          = serverHealth.ErrorCameraIDs.CreateItemsCopy();
            Values                  = serverHealth.Values.CloneAllItems();
        }

        public virtual object Clone()
        {
            return new ServerHealth(this);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj, false);
        }

        /// <summary>
        /// Lets callers detect real state changes while ignoring only the timestamp of the report.
        /// </summary>
        public bool Equals(object obj, bool ignoreStatusTime)
        {
            if (ReferenceEquals(this, obj))
                return true;

            if (obj == null || GetType() != obj.GetType())
                return false;

            ServerHealth serverHealth = (ServerHealth) obj;

            if (ignoreStatusTime || StatusTime == serverHealth.StatusTime)
            {
                return HostID == serverHealth.HostID
                    && StartTime == serverHealth.StartTime
                    && Equals(Version, serverHealth.Version)
                    && IsAvailable == serverHealth.IsAvailable
                    && CameraCount == serverHealth.CameraCount
                    && IsArchiveOk == serverHealth.IsArchiveOk
                    && ArchiveDepthBaseStream == serverHealth.ArchiveDepthBaseStream
                    && ErrorCameraIDs.AreItemsEqual(serverHealth.ErrorCameraIDs)
                    && Values.AreItemsEqual(serverHealth.Values);
            }

            return false;
        }

        /// <summary>
        /// Hashes on HostID only, which stays consistent with both forms of equality.
        /// </summary>
        public override int GetHashCode()
        {
            return HostID.GetHashCode();
        }

        /// <summary>
        /// Two nulls count as equal; a single null does not.
        /// </summary>
        public static bool Equals(ServerHealth obj1, ServerHealth obj2, bool ignoreStatusTime)
        {
            if (ReferenceEquals(obj1, obj2))
                return true;

            if (obj1 == null || obj2 == null)
                return false;

            return obj1.Equals(obj2, ignoreStatusTime);
        }

        /// <summary>
        /// Builds a new, longer array instead of resizing, so arrays already handed out stay
        /// unchanged. Each add costs O(n).
        /// </summary>
        public void AddValue(ServerHealthValue value)
        {
            if (value == null)
                throw new ArgumentNullException();

            ServerHealthValue[] values = new ServerHealthValue[Values.Length + 1];

            Array.Copy(Values, values, Values.Length);
            values[values.Length - 1] = value;

            Values = values;
        }

        /// <summary>
        /// Data that was serialized without this field comes back null; this restores the
        /// empty-array rule.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (_errorCameraIds == null)
                _errorCameraIds = new Guid[0];
        }

        /// <summary>
        /// Stores an empty list as null in the stream. The Values getter turns it back into an
        /// empty array.
        /// </summary>
        [OnSerializing]
        private void OnSerializingMethod(StreamingContext context)
        {
            if (_values != null && _values.Length == 0)
                _values = null;
        }
    }
}
