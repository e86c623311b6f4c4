/*
 * Opens a PDF with the best viewer the platform offers. Page-by-page image rendering comes first,
 * then a platform view of the PDF, and otherwise an alert. Embedded resources are first copied to
 * a temporary file, so both viewers work from a file path.
 */
using System;

using PlattformSpecific;
using PlattformSpecific.PDF;
using Xamarin.Forms;
using System.Threading.Tasks;

using ObbeNex.Pages;
using ObbeNex.DocView;
using ObbeNex.Base;


namespace ObbeNex.PDF
{
    public class CPDFViewerHelper
    {
        /// <summary>
        /// zeigt PDF am besten in Parent an.
        /// </summary>
        public static async Task ShowPDF(ObbeNex.Pages.PageBaseWithProgress Parent, string Filename)
        {
            // Both null checks fall through to the alert, so a platform without PDF support gets a
            // message instead of an exception.
            if (CPlattformSpecific.Current != null)
                if (CPlattformSpecific.Current.m_PDF != null)
                {
                    IPDF_ImagePages ImagePages = CPlattformSpecific.Current.m_PDF.GetInterface_ImagePages();
                    if (ImagePages != null)
                    {
                        // Image rendering is preferred, and returning here keeps the second viewer
                        // from also being opened.
                        await Parent.StartNewPage(new PageShowImagesRenderedFromPDF(ImagePages, Filename), true);
                        return;
                    }

                    IPDF_ShowPDF ShowPDF = CPlattformSpecific.Current.m_PDF.GetInterface_ShowPDF();
                    if (ShowPDF != null)
                    {
                        await Parent.StartNewPage(new PageShowImagesViaWebView(ShowPDF, Filename), true);
                        return;
                    }
                }

            await Parent.DisplayAlert("Information", "Anzeige von PDF wird auf dieser Plattform nicht unterstützt.", "OK");


        }

        public static async Task ShowEmbeddedPDF(ObbeNex.Pages.PageBaseWithProgress Parent, CBaseResourceStreamReader StreamReader)
        {
            // The viewers take a file path, so the resource stream is copied out first; a null
            // result means the copy failed.
            string LocalCopy = await StreamReader.CopyToTmp();

            if (LocalCopy == null)
            {   //Datei konnte nicht kopiert werden
                await Parent.DisplayAlert("Achtung", "Kein Zugriff auf die Resource " + StreamReader.GetResourceName(), "OK");
                return;
            }

            await ShowPDF(Parent, LocalCopy);
        }
    }


}
