/*
 * Provides the edit-dialog tab titled "Fotodokumentation", which hands all of its work to a
 * photo-documentation view helper. The constructor builds the helper and fills it from the text
 * object. Validation, writing back and the visible content are then passed to that same helper.
 * The helper is created in the constructor, so it exists before any of these overrides can run.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DocView;
using ObbeNex.Pages;
using FenbeVan.BasePolygon;
using FenbeVan.XMLElement;
using System.Collections.Generic;
using Xamarin.Forms;
using ObbeNex;

namespace FenbeVan.Pages
{
    public class CTabHeaderCtrlItem_BearbeiteFotoFoku : CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_BaseTab
    {
        CTextObject m_TextObject;
        CDDFotoFokuView_BearbeitenTabHelper m_FotoFokuViewHelper;

        public CTabHeaderCtrlItem_BearbeiteFotoFoku(CTabbedDialogBaseView _Parent, 
            CTextObject _TextObject, CPolygonSet _PolygonSet) : base(_Parent, _TextObject, _PolygonSet, "Fotodokumentation", null)
        {
            m_TextObject = _TextObject;
            // The helper takes this tab so that its SetModified can reach m_Parent's OK/Cancel
            // helper.
            m_FotoFokuViewHelper = new CDDFotoFokuView_BearbeitenTabHelper(this);
            m_FotoFokuViewHelper.InitDataFrom(m_TextObject);
        }

        public override bool HasData(out string Fehlermeldung)
        {
            return m_FotoFokuViewHelper.HasData(out Fehlermeldung);
        }

        public override void OnUpdateData()
        {
            // Writes the edited values back into the same text object the constructor loaded them
            // from.
            m_FotoFokuViewHelper.SetDataTo(m_TextObject);
        }

        /// <summary>
        /// Left empty, so this tab adds no frame content items; its UI comes entirely from the
        /// helper view added in AddTabContent.
        /// </summary>
        protected override void GetFrameContentList(List<CFrameContent> content)
        {
        }

        public override void AddTabContent(StackLayout m_Main)
        {
            m_Main.Children.Add(m_FotoFokuViewHelper.GetMainView());
        }

    }
}
