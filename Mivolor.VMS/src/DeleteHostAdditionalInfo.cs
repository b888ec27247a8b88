using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Options passed along with a request to delete a host.
    /// </summary>
    [Serializable]
    public class DeleteHostAdditionalInfo
    {
        public readonly bool SkipAccessibilityCheck;

        public DeleteHostAdditionalInfo(bool skipAccessibilityCheck)
        {
            SkipAccessibilityCheck = skipAccessibilityCheck;
        }
    }
}
