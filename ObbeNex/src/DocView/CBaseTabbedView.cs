/*
 * Page whose content is a tab header. On AddContent it lets the subclass fill a fresh list of tabs
 * and name the selected one, builds a CTabHeaderCtrl from both with this page as owner, and adds
 * the control's view to the parent layout.
 */
using System;
using System.Collections.Generic;
using ObbeNex.Base;
using ObbeNex.Controls;

namespace ObbeNex.DocView
{
	public abstract class CBaseTabbedView : CBaseView
    {
        CTabHeaderCtrl m_TabHeaderCtrl;

        /// <summary>
        /// Subclasses add their tabs to the given list and return the tab to show as selected.
        /// </summary>
        protected abstract CTabHeaderCtrlItem AddTabs(List<CTabHeaderCtrlItem> Array);
        private void BuildTabHeaderCtrl()
        {
            List<CTabHeaderCtrlItem> Liste = new List<CTabHeaderCtrlItem>();
            CTabHeaderCtrlItem AusgewaehlterTab = AddTabs(Liste);
            m_TabHeaderCtrl = new CTabHeaderCtrl(Liste, AusgewaehlterTab, this);
        }

        protected override void AddContent(bool bIsHoriz, Xamarin.Forms.StackLayout Parent)
        {
            BuildTabHeaderCtrl();
            Parent.Children.Add(m_TabHeaderCtrl.GetMainView());
        }

    }
}
