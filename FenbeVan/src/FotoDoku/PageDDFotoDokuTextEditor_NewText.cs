/*
 * Starts with an empty editor. On confirm, the text becomes a new item added at the front of the
 * owning photo documentation.
 */
using ObbeNex.Base;
using ObbeNex.Pages;
using System.Threading.Tasks;

namespace FenbeVan.FotoDoku
{
    public class PageDDFotoDokuTextEditor_NewText : PageTextEditor
    {
        CDDFotoFokuView m_Parent;
        public PageDDFotoDokuTextEditor_NewText(CDDFotoFokuView _Parent) : base("")
        {
            m_Parent = _Parent;
        }

        protected override Task<CSuccessResult> OnUpdateData()
        {
            m_Parent.AddText(this.m_Editor.GetText());
            return Task.FromResult(CSuccessResult.OK());
        }
    }
}
