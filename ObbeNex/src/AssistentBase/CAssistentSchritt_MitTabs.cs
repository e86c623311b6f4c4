/*
 * Step whose content is a tab header control. On first enter the subclass fills the tab list and
 * returns the default tab. The control is then built with the parent page, and its display mode is
 * set to m_ShowTab.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DocView;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace ObbeNex.AssistentBase
{
    public abstract class CAssistentSchritt_MitTabs : CAssistentSchritt
    {
        protected CTabHeaderCtrl m_TabHeaderCtrl;
        /// <summary>
        /// A subclass must change this before first enter for it to take effect.
        /// </summary>
        protected T_ShowTabAs m_ShowTab = T_ShowTabAs.Text;

        public CAssistentSchritt_MitTabs(CAssistentMainPage _Parent, string _Kurzbezeichnung) : base(_Parent, _Kurzbezeichnung)
        {
        }

        protected abstract CTabHeaderCtrlItem AddTabs(List<CTabHeaderCtrlItem> Array);
        public override void OnFirstEnterPage()
        {
            base.OnFirstEnterPage();
            var array = new List<CTabHeaderCtrlItem>();
            var default_tab = this.AddTabs(array);
            m_TabHeaderCtrl = new CTabHeaderCtrl(array, default_tab, m_Parent, T_ShowTabAs.Text);
            // Overrides the Text mode passed to the constructor with this step's setting.
            m_TabHeaderCtrl.m_ShowTab = m_ShowTab;
        }

        public override void AddContent(bool bIsHorizontal, StackLayout Parent)
        {
            // The tab control adds its own content to the parent first; its main view is appended
            // after it.
            m_TabHeaderCtrl.AddContentToAssistent(Parent);
            Parent.Children.Add(m_TabHeaderCtrl.GetMainView());
        }

    }

}
