/*
 * Serves as the abstract base for tabs that edit one selected graphic object of a polygon set
 * inside a tabbed dialog. It keeps the selection, the polygon set and the parent dialog for
 * subclasses to use. It also supplies defaults: data is always reported present with an empty
 * error message, data is always needed, and colour/style-only updates do nothing. Subclasses must
 * implement OnUpdateData.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.Pages;
using FenbeVan.BasePolygon;
using Xamarin.Forms;

namespace FenbeVan.Pages
{
    public abstract class CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_BaseTab : CTabHeaderCtrlItem_FrameContentList, ITabbedDialogBaseTab
    {
        public CBaseGrafikObject m_Selected;
        protected CPolygonSet m_PolygonSet;
        internal CTabbedDialogBaseView m_Parent; // wegen Fehler in Android ohne I

        public CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_BaseTab(CTabbedDialogBaseView _Parent, CBaseGrafikObject _Selected, CPolygonSet _PolygonSet, string _Title, 
            string _IconID = null) : base(_Parent, _Title, _IconID)
        {
            m_Selected = _Selected;
            m_PolygonSet = _PolygonSet;
            m_Parent = _Parent;
        }

        public virtual CTabHeaderCtrlItem GetTab()
        // wegen Fehler in Android ohne I
        {
            return this;
        }

        /// <summary>
        /// The default accepts everything; overrides return false and set Fehlermeldung to block
        /// the tab's data.
        /// </summary>
        public virtual bool HasData(out string Fehlermeldung)
        {
            Fehlermeldung = "";
            return true;
        }

        public abstract void OnUpdateData();

        public virtual bool NeedData()
        {
            return true;
        }

        /// <summary>
        /// Empty by default, so tabs that do not override it ignore this call.
        /// </summary>
        public virtual void OnUpdateDataNurFarbeStil(CBaseGrafikObject o)
        {
        }
    }
}
