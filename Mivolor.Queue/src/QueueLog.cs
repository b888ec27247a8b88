/*
 * Holds the shared debug log, under source name "Queue", that the factory uses to write errors.
 */
namespace Mivolor.Queue
{
    using Mivolor.VMS;

    internal static class QueueLog
    {
        public const string LogSourceName = "Queue";

        public static readonly DebugLog Default = new DebugLog( LogSourceName, string.Empty, null, false );
    }
}
