/*
 * Photo-documentation document variant that opens in PageOblaBexView instead.
 */
using ObbeNex.DocView;
using ObbeNex.Pages;

namespace ObbeNex.AlmeNo
{
    public class CMFScanDoc : CMFDokuDoc
    {
        public override CView CreateView()
        { return new PageOblaBexView(this); }
    }
}
