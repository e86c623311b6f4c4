/*
 * Singleton front for the platform download manager; it forwards calls to the implementation it
 * captured when first created.
 */
namespace PlattformSpecific.Download
{
    public class CDownloadManager : IDownloadManager
    {
        IDownloadManager m_Impl;

        //----------

        static CDownloadManager _Current;

        public static CDownloadManager Current
        {
            get
            {
                if (_Current == null)
                    _Current = new CDownloadManager();
                return _Current;
            }
        }

        private CDownloadManager()
        {
            m_Impl = CPlattformSpecific.Current.m_DownloadManager;
        }

        public bool IsCurrentNetworkMetered()
        {
            // Without an implementation the answer is true, so callers treat the network as
            // metered.
            if (m_Impl == null)
                return true;
            return m_Impl.IsCurrentNetworkMetered();
        }
    }
}
