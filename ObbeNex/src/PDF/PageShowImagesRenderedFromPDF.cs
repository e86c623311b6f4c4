/*
 * Shows a PDF as a sequence of page images inside the shared image page. The file is opened and
 * its page count read in the load step. The UI step then closes the page again if opening failed.
 * Each page is rendered on request at the current output size, and a zoom change asks for the
 * current page to be rendered again.
 */
using System.IO;
using System.Threading.Tasks;

using ObbeNex.Base;

using PlattformSpecific.NotificationImpl;
using PlattformSpecific.PDF;


namespace ObbeNex.PDF
{
    public class PageShowImagesRenderedFromPDF : ObbeNex.Pages.PageShowImages
    {
        IPDF_ImagePages m_ImagePages;
        string m_Filename;
        bool m_bOpened;
        uint m_MaxCountPages;

        public PageShowImagesRenderedFromPDF(IPDF_ImagePages _ImagePages, string _Filename) : base(null)
        {
            m_ImagePages = _ImagePages;
            m_Filename = _Filename;
        }

        protected override void LadeDaten_CanBlock()
        {
            // Waits for the open task to finish, so m_bOpened and m_MaxCountPages are set before
            // AfterLoadData_UITask and GetImageCount read them; the page count is read even when
            // opening failed.
            Task<bool> Task = m_ImagePages.Open(m_Filename);
            Task.Wait();
            m_bOpened = Task.Result;
            m_MaxCountPages = m_ImagePages.GetPageCount();
        }
        protected override void AfterLoadData_UITask()
        {
            base.AfterLoadData_UITask();

            if (!m_bOpened)
            {
                CNotificator.DoShowToast("PDF konnte nicht geladen werden.");
                OnPageSchliessen();
            }
        }

        public override string GetPageSubTitle()
        {
            return CFileHelper.GetFilenameWithoutExtension(m_Filename);
        }

        public override Stream GetImage()
        {
            // Each call renders the current page anew at the image control's current maximum
            // output size, so the bitmap follows the size used for display; OnZoomChanged triggers
            // this recalculation.
            double MaxWidth = m_Image.GetSkiaMaxAusgabeWidth();
            double MaxHeight = m_Image.GetSkiaMaxAusgabeHeight();

            return m_ImagePages.GetImageStream((uint)m_CurIndex, MaxWidth, MaxHeight);
        }
        public override int GetImageCount()
        {
            return (int)m_MaxCountPages;
        }
        public override bool NeedShowPageNumber()
        {
            return true;
        }

        public override void OnZoomChanged()
        {
            m_Image.StarteRecalcCurrentImageTask();
        }

        public override string GetTextLadeBild()
        {
            return "Rendere Bild"; //nur pro forma angegeben. Bild wird nicht auf einmal geholt
        }
    }
}
