/*
 * Mirrors ILifeView member for member, except that GetFrame returns RefFullFrame instead of Frame.
 */
using System.Reflection;

namespace Mivolor.VMS
{
    [Obfuscation(Exclude = true)]
    public interface IReferenceLifeView
    {
        RefFullFrame GetFrame();
        VideoAnalyticsResult GetAnalytics(bool reset);
        void Close();
        string GetErrorText();
        void UpdateSource(bool baseSource);
    }
}
