/*
 * Runs the same kind of tabs as a wizard instead of a tabbed dialog. On the first AddContent, each
 * tab from GetTabs becomes one CTabbedDialogBaseView_AssistentSchritt. Finishing the wizard
 * returns the result of OnUpdateData.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using ObbeNex.Controls;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace ObbeNex.Pages
{
    /// <summary>
    /// CTabbedDialogBaseView im AssistentMode. 
    /// </summary>
    public abstract class CTabbedDialogBaseView_AssistentMode : CAssistentMainPage
    {
        public CTabbedDialogBaseView_AssistentMode() : base()
        {
        }

        protected override void AddContent(bool bIsHoriz, StackLayout Parent)
        {
            // The count check keeps repeated AddContent calls from adding the steps a second time.
            if (m_Schritte.Count == 0)
            {
                List<ITabbedDialogBaseTab> Tabs = new List<ITabbedDialogBaseTab>();
                GetTabs(Tabs);
                foreach (ITabbedDialogBaseTab Tab in Tabs)
                {
                    CTabbedDialogBaseView_AssistentSchritt Schritt = new CTabbedDialogBaseView_AssistentSchritt(this, Tab);
                    m_Schritte.Add(Schritt);
                }
            }
            base.AddContent(bIsHoriz, Parent);
        }

        protected override CSuccessResult OnDoneAssistent_CanBlock()
        {
            // Wait blocks the calling thread until the task completes. An exception inside the
            // task surfaces from Wait as an AggregateException instead of a result.
            Task<CSuccessResult> T = OnUpdateData();
            T.Wait();
            return T.Result;
        }

        protected abstract void GetTabs(IList<ITabbedDialogBaseTab> Array);

        protected abstract Task<CSuccessResult> OnUpdateData();
    }
}
