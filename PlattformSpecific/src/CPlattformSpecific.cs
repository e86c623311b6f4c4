/*
 * Process-wide registry for the platform implementations. The single instance is created on the
 * first read of Current. Initialize fills in the notifier, download manager, map helper and PDF
 * objects, and passes the gallery implementation on to CGalleryAccess instead of storing it here.
 * Initialize must run before the first read of CNotificator.Current or CDownloadManager.Current,
 * because those wrappers copy their field once when they are created.
 */
using PlattformSpecific.Download;
using PlattformSpecific.GalleryAccess;
using PlattformSpecific.NotificationImpl;
using PlattformSpecific.PDF;
using System;

using Xamarin.Forms;

namespace PlattformSpecific
{
    public class CPlattformSpecific
    {
        static CPlattformSpecific _Current;
        public bool m_bInitialized = false;

        public INotificator m_Notificator = null;        
        public IDownloadManager m_DownloadManager = null;
        public IMapLocationHelper m_MapLocationHelper = null;
        public CPDFBase m_PDF = null;

        /// <summary>
        /// Initialize does not set this; it stays null unless assigned directly.
        /// </summary>
        public String m_DefaultFontFamily = null;


        public static CPlattformSpecific Current
        {
            get
            {
                if (_Current == null)
                    _Current = new CPlattformSpecific();
                return _Current;
            }
        }
        private CPlattformSpecific()
        {
        }

        public void Initialize(
            INotificator _Notificator,
            IDownloadManager _DownloadManager,
            IMapLocationHelper _MapLocationHelper,
            CPDFBase _PDF,
            IGalleryAccess _GalleryAccess)
        {
            m_Notificator = _Notificator;
            m_DownloadManager = _DownloadManager;
            m_MapLocationHelper = _MapLocationHelper;
            m_PDF = _PDF;
            CGalleryAccess.Init(_GalleryAccess);
            m_bInitialized = true;
        }
    }
}
