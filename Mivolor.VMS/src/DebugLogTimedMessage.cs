using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Measures time from creation; using it in a using block marks the span. Dispose holds nothing
    /// to release.
    /// </summary>
    public class DebugLogTimedMessage : IDisposable
    {
        public readonly DateTime CreateTime;
        public readonly string   Description;
        public readonly LogMessageType Type;

        public DebugLogTimedMessage(string description, LogMessageType type = LogMessageType.Debug)
        {
            CreateTime       = DateTime.Now;
            Description      = description ?? string.Empty;
            Type             = type;
        }

        public string GetString()
        {
            // Never true, since the constructor replaces null with an empty string.
            if (Description == null)
                return ((DateTime.Now - CreateTime).TotalMilliseconds).ToString("f0");

            // Elapsed time in whole milliseconds, for example "load:153".
            return $"{Description}:{(DateTime.Now - CreateTime).TotalMilliseconds:f0}";
        }

        public void Dispose()
        {
        }
    }
}
