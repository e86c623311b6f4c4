/*
 * Hosts a single filter tab in the tabbed OK/Cancel dialog. When OK validates successfully, that
 * tab becomes the current filter of the CFilterVerwaltung. The tab's state is saved on
 * construction and restored if the user cancels after a change. OnFilterChanged is what flags such
 * a change as modified.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DocView;
using ObbeNex.XMLHelper;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ObbeNex.Pages
{
    public class CFilterMainPage : CTabbedDialogBaseView
    {
        private IFilterMainPage m_FilterTab;
        
        private CFilterVerwaltung m_FilterVerwaltung;

        public CFilterMainPage(IFilterMainPage _FilterTab, CDocument _Doc, CFilterVerwaltung _FilterVerwaltung) : base(_Doc)
        {
            // SaveState runs before any editing can happen, so ResetFromSavedState in
            // OnCancelAfterModified has the opening state to return to.
            _FilterTab.SetNewPageParent(this);
            _FilterTab.SaveState();
            m_FilterTab = _FilterTab;
            m_FilterVerwaltung = _FilterVerwaltung;
        }

        protected override ITabbedDialogBaseTab AddTabs(IList<ITabbedDialogBaseTab> Array)
        {
            // The filter tab's header item is wrapped in CContent, which supplies the NeedData and
            // HasData checks the base dialog's validation loop calls.
            var content = new CContent(m_FilterTab.GetTab());
            Array.Add(content);
            return content;
        }

        public void OnFilterChanged()
        {
            m_OkCancelHelper.SetModified(true);
        }

        public override void OnCancelAfterModified()
        {
            m_FilterTab.ResetFromSavedState();
        }

        public override string GetPageSubTitle()
        {
            return "Filter";
        }

        protected override async Task<CSuccessResult> OnUpdateData()
        {
            // The base validation over all tabs runs first, and m_CurFilter is only replaced when
            // it reports success.
            var SR = await base.OnUpdateData();
            if (CSuccessResult.Success(SR))
            {
                m_FilterVerwaltung.m_CurFilter = m_FilterTab; 
            }
            return SR;
        }

        internal class CContent : ITabbedDialogBaseTab, ITabbedDialogBase
        {
            private CTabHeaderCtrlItem m_Content;

            public CContent(CTabHeaderCtrlItem _Content)
            {
                m_Content = _Content;
            }

            public CTabHeaderCtrlItem GetTab()
            {
                return m_Content;
            }

            /// <summary>
            /// Always reports data present with an empty message, so the base OnUpdateData never
            /// stops on this tab.
            /// </summary>
            public bool HasData(out string Fehlermeldung)
            {
                Fehlermeldung = "";
                return true;
            }

            public bool NeedData()
            {
                return true;
            }
        }

    }
}
