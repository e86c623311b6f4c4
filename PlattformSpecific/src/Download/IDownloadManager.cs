/*
 * Declares platform hooks for reporting download progress and for checking whether the network is
 * metered.
 */
namespace PlattformSpecific.Download
{
    public interface IDownloadImmediateProgress
    {
        void SetProgress(int Prozent, string HinweisText);
    }
    public interface IDownloadManager
    {
        bool IsCurrentNetworkMetered();
    }
}
