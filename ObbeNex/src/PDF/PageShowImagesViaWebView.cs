/*
 * Shows a PDF by placing the view that the platform PDF interface returns for the file into this
 * page's content. The page has a shortcut to close it and uses the file name without extension as
 * its subtitle.
 */
using PlattformSpecific.PDF;

namespace ObbeNex.PDF
{
    public class PageShowImagesViaWebView : ObbeNex.Pages.PageBaseWithProgress
    {
        IPDF_ShowPDF m_ShowPDF;
        string m_Filename;

        public PageShowImagesViaWebView(IPDF_ShowPDF _ShowPDF, string _Filename)
        {
            m_bHasShortcutPageSchliessen = true;
            m_ShowPDF = _ShowPDF;
            m_Filename = _Filename;
        }

        protected override void AddContent(bool bIsHoriz, Xamarin.Forms.StackLayout Parent)
        {
            Parent.Children.Add(m_ShowPDF.Open(this, m_Filename));
        }

        public override string GetPageSubTitle()
        {
            return ObbeNex.Base.CFileHelper.GetFilenameWithoutExtension(m_Filename);

        }
    }
}
