/*
 * Declares a platform viewer that opens a PDF file in a WebView for a given page.
 */
using Xamarin.Forms;

namespace PlattformSpecific.PDF
{
    public interface IPDF_ShowPDF
    {
        WebView Open(Page Parent, string Filename);
    }
}
