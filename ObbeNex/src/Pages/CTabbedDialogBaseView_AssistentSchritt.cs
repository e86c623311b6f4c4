/*
 * Wraps one ITabbedDialogBaseTab as a wizard step titled after its header item. The step shows
 * only that tab and leaves visibility to it. The tab's data is checked before the step can be
 * left.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using ObbeNex.Controls;
using Xamarin.Forms;

namespace ObbeNex.Pages
{
    public class CTabbedDialogBaseView_AssistentSchritt : CAssistentSchritt_MitTabs
    {
        private ITabbedDialogBaseTab m_Tab;

        public CTabbedDialogBaseView_AssistentSchritt(CTabbedDialogBaseView_AssistentMode _Parent, ITabbedDialogBaseTab _Tab) : base(_Parent, _Tab.GetTab().m_Title)
        {
            m_Tab = _Tab;
        }

        protected override CTabHeaderCtrlItem AddTabs(List<CTabHeaderCtrlItem> Array)
        {
            var Tab = m_Tab.GetTab();
            Array.Add(Tab);
            return Tab;
        }

        public override Task<CSuccessResult> CanLeave()
        {
            // Same check as the dialog's OnUpdateData, but without switching tabs because this
            // step holds just the one tab. An empty message becomes a generic prompt.
            if (m_Tab.NeedData() && !m_Tab.HasData(out string Fehlermeldung))
            {
                if (string.IsNullOrEmpty(Fehlermeldung))
                {
                    return Task.FromResult(CSuccessResult.Fehler("Bitte überprüfen Sie die Eingabe."));
                }
                return Task.FromResult(CSuccessResult.Fehler(Fehlermeldung));
            }
            return Task.FromResult(CSuccessResult.OK());
        }

        public override bool IsVisible()
        {
            return m_Tab.GetTab().IsVisible(); 
        }

        public override void OnReEnter()
        {
            base.OnReEnter();
            // The base re-entry runs first, then the header control re-enters its tab.
            m_TabHeaderCtrl.ReEnterTab();
        }
    }
}
