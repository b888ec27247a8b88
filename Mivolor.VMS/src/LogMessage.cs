/*
 * Holds one log entry: an ID, a time, the kind and name of its source, a type, the message and a
 * description. Construction checks all string arguments for null, and Equals compares every field.
 * GetHashCode uses only the ID, and Clone copies every field through the private copy constructor.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public sealed class LogMessage : ICloneable
    {
        public long ID { get; set; }

        public DateTime Time { get; set; }

        public string SourceName
        {
            get { return _sourceName; }
            // The value is passed through Kernel.CutString with a limit of 128.
            set { _sourceName = Kernel.CutString(value,128); }
        }

        public string Message
        {
            get { return _message; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                _message = value;
            }
        }

        public string Description
        {
            get { return _description; }
            set 
            {
				if (value == null)
					throw new ArgumentNullException();

				_description = value;
            }
        }

        /// <summary>
        /// Type and SourceType are public fields, not properties, and default to Information and
        /// Server.
        /// </summary>
        public LogMessageType Type = LogMessageType.Information;
        public LogMessageSource SourceType = LogMessageSource.Server;

		private string  _sourceName = String.Empty;
		private string  _message = String.Empty;
		private string  _description = String.Empty;
        
        public LogMessage()
        { }

        public LogMessage(DateTime time,
						  LogMessageSource sourceType,
                          string sourceName,
                          LogMessageType type,
                          string message,
                          string description)
        {
			// Every string argument is checked before any field is set, so a rejected call leaves
			// no half-filled object.
			if (sourceName == null || 
				message == null || description == null)
				throw new ArgumentNullException();

            Time = time;
            SourceName = sourceName;
            Type = type;
			SourceType = sourceType;
            Message = message;
            Description = description;
        }

        private LogMessage(LogMessage message)
        {
			if (message == null)
				throw new ArgumentNullException();

			ID = message.ID;
			Time = message.Time;
			Type = message.Type;
			SourceType = message.SourceType;
			SourceName = message.SourceName;
			Message = message.Message;
			Description = message.Description;
        }

		public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(this, obj))
		        return true;
	        if (obj == null || GetType() != obj.GetType())
		        return false;

            LogMessage logMsg = (LogMessage)obj;

			// DateTime equality compares ticks only and ignores Kind, so a UTC time and a local
			// time with the same ticks compare equal.
			return ID          == logMsg.ID &&
				   Time        == logMsg.Time &&
				   Type        == logMsg.Type &&
				   SourceType  == logMsg.SourceType &&
				   SourceName  == logMsg.SourceName &&
				   Message     == logMsg.Message &&
				   Description == logMsg.Description;
        }

        public override int GetHashCode()
        {
            // Uses the ID only. This stays consistent with Equals, because equal messages share an
            // ID.
            return ID.GetHashCode();
        }

        public object Clone()
        {
            return new LogMessage(this);
        }
    }
}
