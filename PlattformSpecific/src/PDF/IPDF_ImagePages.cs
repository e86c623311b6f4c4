/*
 * Opens a PDF file asynchronously, reports its page count and renders a page as an image stream
 * limited to a maximum width and height.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace PlattformSpecific.PDF
{
    public interface IPDF_ImagePages
    {
        Task<bool> Open(string Filename);
        UInt32 GetPageCount();
        Stream GetImageStream(UInt32 Page, double MaxAusgabeWidth, double MaxAusgabeHeight);
    }
}
