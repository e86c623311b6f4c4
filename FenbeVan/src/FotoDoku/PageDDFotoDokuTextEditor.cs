/*
 * Edits the text of an existing item, starting from its current value. On confirm, the text is
 * written into the item and the owning view refreshes and scrolls to it.
 */
using ObbeNex.Base;
using ObbeNex.AlmeNo;
using ObbeNex.Pages;
using System.Threading.Tasks;

namespace FenbeVan.FotoDoku
{
    public class PageDDFotoDokuTextEditor : PageTextEditor
    {
        CDDFotoFokuView m_Parent;
        XmlElement_ReSyncVonPC_FotoDoku_SingleItem m_Item;
        public PageDDFotoDokuTextEditor(CDDFotoFokuView _Parent,XmlElement_ReSyncVonPC_FotoDoku_SingleItem _Item) : base(_Item.m_XmlSingleText.Value)
        {
            m_Parent = _Parent;
            m_Item = _Item;
        }

        protected override Task<CSuccessResult> OnUpdateData()
        {
            m_Item.m_XmlSingleText.Value = m_Editor.GetText();
            m_Parent.OnChanged(m_Item);
            return Task.FromResult(CSuccessResult.OK());
        }
    }
}
