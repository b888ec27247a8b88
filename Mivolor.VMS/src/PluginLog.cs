namespace Mivolor.VMS
{
    /// <summary>
    /// Log of plugins operations. Property <see cref="Source"/>="Plugins".
    /// </summary>
    public static class PluginLog
    {
        private const string DEFAULT_SOURCE_NAME = "Plugins";

        /// <summary>
        /// Log of pugins operations.
        /// </summary>
        public static readonly DebugLog Default;


        // ===========================================================================================

        static PluginLog()
        {
            // The log is created once with the fixed source name "Plugins".
            Default = new DebugLog(DEFAULT_SOURCE_NAME, null, null, false);
        }
    }
}
