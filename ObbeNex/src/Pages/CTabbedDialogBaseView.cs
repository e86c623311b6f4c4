/*
 * Base for an OK/Cancel dialog whose pages are tabs supplied by a subclass through the abstract
 * AddTabs overload. The tab list is rebuilt on every base tab request, keeping the previously
 * selected tab wherever an equivalent exists. OnUpdateData is handed to the OK/Cancel helper as
 * its update function. It checks each tab that needs data and moves to the first one that fails. A
 * cancel after modification is forwarded from the helper to the virtual OnCancelAfterModified.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DocView;
using Xamarin.Essentials;

namespace ObbeNex.Pages
{
    public class TabbedDialogBaseView_OkCancelHelper : PageOkCancelHelper
    {
        private CTabbedDialogBaseView m_TabbedDialogBaseView;
        public TabbedDialogBaseView_OkCancelHelper(CTabbedDialogBaseView _Parent, T_OnUpdateDataFct _OnUpdateDataFct) : base(_Parent, _OnUpdateDataFct)
        {
            m_TabbedDialogBaseView = _Parent;
        }

        protected override void OnCancelAfterModified()
        {
            m_TabbedDialogBaseView.OnCancelAfterModified();
        }
    }

    /// <summary>
    /// Für MenuScreen auf max einer Seite darstellbar. 
    /// 
    /// Geht aus davon, daß Umschalter zwischen div CTabsHeaderCtrlItem in den jeweiligen Tabs erfolgt. 
    /// </summary>
    public abstract class CTabbedDialogBaseView : CView_TabBase
    {
        public TabbedDialogBaseView_OkCancelHelper m_OkCancelHelper;
        private List<ITabbedDialogBaseTab> m_Tabs = new List<ITabbedDialogBaseTab>();

        protected abstract ITabbedDialogBaseTab AddTabs(IList<ITabbedDialogBaseTab> Array);

        public CTabbedDialogBaseView(CDocument _Doc) : base(_Doc)
        {
            m_OkCancelHelper = new TabbedDialogBaseView_OkCancelHelper(this, OnUpdateData);
            m_bHasShortcutPageSchliessen = false;
        }

        public virtual void OnCancelAfterModified()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Array"></param>
        /// <returns>Von den hinzugefügten Tabs, diejenige Tabstufe zurückgeben, die mit dem in Array enthaltenen Tabs am ähnlichsten ist..</returns>
        protected override CTabHeaderCtrlItem AddTabs(List<CTabHeaderCtrlItem> Array)
        {
            // The current tab is read before the list is rebuilt so GetEquivalentTab can match it
            // among the new header items. Without a header control yet, this is null.
            CTabHeaderCtrlItem CurTab = m_TabHeaderCtrl == null ? null : m_TabHeaderCtrl.m_CurTab;
            m_Tabs.Clear();
            ITabbedDialogBaseTab ret = AddTabs(m_Tabs);
                foreach (ITabbedDialogBaseTab Tab in m_Tabs)
            {
                Array.Add(Tab.GetTab());
            }
            // An equivalent of the previously current tab wins. Otherwise the tab the subclass
            // returned is shown, or null if it returned none.
            CTabHeaderCtrlItem RetButton = CView_TabBase.GetEquivalentTab(CurTab, Array);
            if (RetButton != null)
            {
                return RetButton;
            }
            if (ret == null)
            {
                return null;
            }
            return ret.GetTab();
        }

        protected virtual Task<CSuccessResult> OnUpdateData()
        {
            // Tabs are checked in the order they were added, and only the first failing one is
            // shown and reported. An empty error text is replaced by a generic prompt. If AddTabs
            // has not run, m_Tabs is empty and the result is OK.
            foreach (ITabbedDialogBaseTab Tab in m_Tabs)
            {
                if (Tab.NeedData() && !Tab.HasData(out string Fehlermeldung))
                {
                    GotoTab(Tab.GetTab());
                    if (string.IsNullOrEmpty(Fehlermeldung))
                    {
                        return Task.FromResult(CSuccessResult.Fehler("Bitte überprüfen Sie die Eingabe."));
                    }
                    return Task.FromResult(CSuccessResult.Fehler(Fehlermeldung));
                }
            }
            return Task.FromResult(CSuccessResult.OK());
        }
    }
}
