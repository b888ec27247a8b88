/*
 * Holds the criteria for selecting log messages: a start time, optional type and source kind, a
 * source name and message text. Type and SourceType are nullable, so a filter can leave them
 * unset. A null Message becomes an empty string.
 */
using System;

namespace Mivolor.VMS
{
    [Serializable]
    public class LogMessageFilter
    {
        public DateTime From { get; set; }

		public LogMessageType? Type { get; set; }

		public LogMessageSource? SourceType { get; set; }

        public string SourceName
        {
            get { return _sourceName; }
            // The value is passed through Kernel.CutString with a limit of 128, the same limit
            // LogMessage uses for SourceName.
            set { _sourceName = Kernel.CutString(value,128); }
        }

        public string Message
        {
            get { return _message; }
			set { _message = (value != null) ? value :String.Empty; }
        }

        private string _sourceName = String.Empty;
        private string _message = String.Empty;

        public LogMessageFilter()
        { }
    }
}
