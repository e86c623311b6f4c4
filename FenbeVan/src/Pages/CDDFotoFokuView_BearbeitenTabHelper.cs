/*
 * Hosts the photo-documentation view inside an edit tab and sends its change notices to the
 * OK/Cancel helper of that tab's parent dialog.
 */
using ObbeNex.DocView;
using FenbeVan.BasePolygon;
using FenbeVan.FotoDoku;
using Xamarin.Forms;

namespace FenbeVan.Pages
{
    class CDDFotoFokuView_BearbeitenTabHelper : CDDFotoFokuView
    {
        CTabHeaderCtrlItem_BearbeiteFotoFoku m_ParentTab;

        public CDDFotoFokuView_BearbeitenTabHelper(CTabHeaderCtrlItem_BearbeiteFotoFoku _ParentTab) : base(_ParentTab.m_Parent)
        {
            m_ParentTab = _ParentTab;
        }

        /// <summary>
        /// Any edit in the view marks the whole dialog as modified.
        /// </summary>
        public override void SetModified()
        {
            m_ParentTab.m_Parent.m_OkCancelHelper.SetModified(true);
        }
    }
}
