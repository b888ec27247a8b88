/*
 * Describes a camera input-port event as a port number and a signaled flag, added to the data that
 * CameraEventInfo holds. The copy constructor passes the source to the base constructor and then
 * copies both values, and Clone goes through that constructor. Both user descriptions format the
 * same two values through one resource string. Equals compares only these two values and does not
 * consult the base class.
 */
using System;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    [Serializable]
    public class CameraInputPortEventInfo : CameraEventInfo
    {
        /// <summary>
        /// The setter passes the value through LimitToRange with bounds 1 and 16, and the backing
        /// field starts at 1.
        /// </summary>
        public int PortNumber {
            get
            {
                return _portNumber;
            }
            set
            {
                _portNumber = value.LimitToRange(1, 16);
            }
        }

        public bool IsSignaled {
            get
            {
                return _isSignaled;
            }
            set
            {
                _isSignaled = value;
            }
        }

        private int _portNumber = 1;
        private bool _isSignaled;

        public CameraInputPortEventInfo()
        {
        }

        /// <summary>
        /// ei is dereferenced here with no null check of its own.
        /// </summary>
        public CameraInputPortEventInfo(CameraInputPortEventInfo ei) : base(ei)
        {
            PortNumber = ei.PortNumber;
            IsSignaled = ei.IsSignaled;
        }

        public override string GetShortUserDescription()
        {
            // The flag is written as "1" or "0" rather than as the bool's text, and
            // GetLongUserDescription below returns exactly the same string.
            return string.Format(Resources.CameraInputPortEventInfo_DescX2, PortNumber.ToString(), IsSignaled ? "1" : "0");
        }

        public override string GetLongUserDescription()
        {
            return string.Format(Resources.CameraInputPortEventInfo_DescX2, PortNumber.ToString(), IsSignaled ? "1" : "0");
        }

        public override string GetCsvDescription()
        {
            return "PortNumber=" + PortNumber.ToString() + ";IsSignaled=" + IsSignaled.ToString();
        }

        public override object Clone()
        {
            return new CameraInputPortEventInfo(this);
        }

        /// <summary>
        /// Two objects are equal only when their runtime types match exactly and their port and
        /// flag match; base-class data plays no part. GetHashCode uses PortNumber alone, which
        /// equal objects always share.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            CameraInputPortEventInfo cameraInputPortEventInfo = (CameraInputPortEventInfo)obj;
            return PortNumber == cameraInputPortEventInfo.PortNumber && IsSignaled == cameraInputPortEventInfo.IsSignaled;
        }

        public override int GetHashCode()
        {
            return PortNumber.GetHashCode();
        }
    }
}
