/*
 * Base for the platform PDF support; both interface getters return null unless a subclass
 * overrides them.
 */
namespace PlattformSpecific.PDF
{
    public abstract class CPDFBase
    {
        public virtual IPDF_ShowPDF GetInterface_ShowPDF()
        {
            return null;
        }

        public virtual IPDF_ImagePages GetInterface_ImagePages()
        {
            return null;
        }
    }
}
