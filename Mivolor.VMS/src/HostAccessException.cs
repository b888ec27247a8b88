/*
 * Exception for a failed host connection. The parameterless and inner-exception-only constructors
 * take their message from the HostAccessException_Default resource, and the others use the message
 * they are given.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
    /// <summary>
    /// Exception representing a HTTP-error when connecting to a host (camera or server)
    /// </summary>
    [Serializable]
    public class HostAccessException : Exception
    {
        public HostAccessException() : base(Resources.HostAccessException_Default) { }
        public HostAccessException(Exception innerException) : base(Resources.HostAccessException_Default, innerException) { }
        public HostAccessException(String message) : base(message) { }
        public HostAccessException(String message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Serialization constructor, which lets this [Serializable] exception be rebuilt from
        /// SerializationInfo.
        /// </summary>
        protected HostAccessException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
