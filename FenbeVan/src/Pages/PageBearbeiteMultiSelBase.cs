/*
 * Tabbed dialog, built over an empty document, that applies edits to a list of selected graphic
 * objects. Subclasses fill Tabs once on first use and, for each object and tab pair, copy the
 * tab's values into the object. After a successful save, the caller's callback is invoked once.
 */
using FenbeVan.BasePolygon;
using FenbeVan.DocView;
using FenbeVan.MehrfachesBearbeiten;
using ObbeNex.Base;
using ObbeNex.DocView;
using ObbeNex.Pages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenbeVan.Pages
{
    public abstract class PageBearbeiteMultiSelBase : CTabbedDialogBaseView
    {
        protected CHerstellerDocCache m_HerstellerDocCache;
        protected List<CBaseGrafikObject> m_Selected;
        protected CPolygonSet m_PolygonSet;

        protected List<CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_BaseTab> Tabs = new List<CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_BaseTab>();
        private event Action m_OnChanged;

        public PageBearbeiteMultiSelBase(CHerstellerDocCache _HerstellerDocCache, List<CBaseGrafikObject> _Selected, CPolygonSet _PolygonSet, Action _OnChanged)
          : base(new CEmptyDocument())
        {
            m_HerstellerDocCache = _HerstellerDocCache;
            // Subscribed only when given, so the null-conditional invoke later just skips it.
            if (_OnChanged != null)
                m_OnChanged += _OnChanged;

            m_Selected = _Selected;
            m_PolygonSet = _PolygonSet;
        }

        protected override ITabbedDialogBaseTab AddTabs(IList<ITabbedDialogBaseTab> Array)
        {
            // Subclass tabs are created only once; later calls re-add the same tab instances.
            if (Tabs.Count == 0)
                AddBearbeitenTabs();

            foreach(var T in Tabs)
            {
                Array.Add(T);
            }

            return null;
        }

        protected abstract void AddBearbeitenTabs();

        protected override async Task<CSuccessResult> OnUpdateData()
        {
            CSuccessResult Success = await base.OnUpdateData();
            if (!CSuccessResult.Success(Success))
                return Success;

            // Every object is paired with every tab: 3 objects and 2 tabs give 6
            // OnUpdateObjectData calls, and the callback fires once afterwards. A failed base save
            // returns early without calling either.
            foreach(var o in m_Selected)
            {
                foreach(var t in Tabs)
                {
                    OnUpdateObjectData(o, t);
                }
            }

            m_OnChanged?.Invoke();
            return Success;
        }

        protected abstract void OnUpdateObjectData(CBaseGrafikObject o, CTabHeaderCtrlItem_BearbeitenBaseGrafikObject_BaseTab Tab);
    }
}
