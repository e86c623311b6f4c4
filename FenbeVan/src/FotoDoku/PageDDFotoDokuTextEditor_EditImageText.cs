/*
 * Edits the caption held by an image editor page. On confirm it updates only that page's working
 * text and marks the page modified; the item itself is not touched.
 */
using ObbeNex.Base;
using ObbeNex.Pages;
using System.Threading.Tasks;

namespace FenbeVan.FotoDoku
{
    class PageDDFotoDokuTextEditor_EditImageText : PageTextEditor
    {
        PageDDFotoDokuGrafik m_Parent;
        public PageDDFotoDokuTextEditor_EditImageText(PageDDFotoDokuGrafik _Parent,string CurrentText) : base(CurrentText)
        {
            m_Parent = _Parent;

        }
        protected override Task<CSuccessResult> OnUpdateData()
        {
            m_Parent.m_CurrentText = m_Editor.GetText();
            m_Parent.SetModified(true);
            return Task.FromResult(CSuccessResult.OK());
        }
    }
}
