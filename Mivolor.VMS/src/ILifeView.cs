/*
 * Live view handle: pull frames and analytics, read errors, switch source, close.
 */
namespace Mivolor.VMS
{
    public interface ILifeView
    {
        Frame GetFrame();
        VideoAnalyticsResult GetAnalytics(bool reset);
        void Close();
        string GetErrorText();
        void UpdateSource(bool baseSource);
    }
}
