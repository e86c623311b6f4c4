/*
 * Supplies the Android PDF backend, whose image-page interface renders pages through the platform
 * PdfRenderer.
 */
using PlattformSpecific.PDF;

namespace PlattformSpecific.Android.PDF
{
    public class CPDF_Android : CPDFBase
    {
        public override IPDF_ImagePages GetInterface_ImagePages()
        {
            return new CPDF_Android_ImagePages();
        }
    }
}
