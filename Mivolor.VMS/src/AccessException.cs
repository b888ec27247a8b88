/*
 * Authentication or authorization failure carried as an exception, with an AccessExceptionReason
 * in Reason. Constructors that take no reason use AccessExceptionReason.Default, and the
 * reason-only constructor takes its message from resources. For serialization, GetObjectData
 * stores Reason under the key "Reason" and the protected constructor reads it back by scanning the
 * stored entries, so the two key strings must stay equal.
 */
using System;
using System.Runtime.Serialization;
using Mivolor.VMS.Properties;

namespace Mivolor.VMS
{
	/// <summary>
	/// Исключение, возникающее при проблемах в авторизации/аутентификации пользователя
	/// </summary>
	[Serializable]
    public class AccessException : Exception
    {
        /// <summary>
        /// Readonly, so it is fixed once a constructor finishes. Every public constructor assigns
        /// it; the serialization constructor assigns it only when a "Reason" entry exists.
        /// </summary>
        public readonly AccessExceptionReason Reason;

        #region .Ctor's

        //*********************************************************************
        public AccessException()
            : this(AccessExceptionReason.Default)
        {
            
        }
        
        //*********************************************************************
        public AccessException(String message)
			: this(message, AccessExceptionReason.Default)
        {
            
        }

        //*********************************************************************
        public AccessException(String message, Exception innerException)
			: this(message, innerException, AccessExceptionReason.Default)
        {
            
        }

        //*********************************************************************
        public AccessException(AccessExceptionReason reason)
            : base(Resources.AccessException_Default)
        {
            Reason = reason;
        }

        //*********************************************************************
        public AccessException(String message, AccessExceptionReason reason)
            : base(message)
        {
            Reason = reason;
        }

        //*********************************************************************
        public AccessException(String message, Exception innerException, AccessExceptionReason reason)
            : base(message, innerException)
        {
            Reason = reason;
        }

        //*********************************************************************
        /// <remarks>Данный конструктор должен быть в обязательном порядке, т.к. 
        /// является частью сериализации.</remarks>
        protected AccessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Entries are scanned instead of requested by name. Data without a "Reason" entry
            // therefore deserializes without an exception and leaves Reason at
            // default(AccessExceptionReason).
            SerializationInfoEnumerator infoEnum = info.GetEnumerator();
            while (infoEnum.MoveNext())
            {
                SerializationEntry entry = infoEnum.Current;
                if (entry.Name == "Reason")
                    Reason = (AccessExceptionReason) entry.Value;
            }
        }

        //*********************************************************************
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base call saves the standard exception data. Reason is added on top under the
            // same key the serialization constructor looks for.
            base.GetObjectData(info, context);
            info.AddValue("Reason", Reason);
        }
		#endregion .Ctor's
	}
}
