/*
 * Base page whose content is a tab header control. Subclasses fill the tab list and choose the
 * current tab in AddTabs. The control is built on the first AddContent and reloaded on later ones.
 * GetEquivalentTab finds the matching tab in another list.
 */
using System;
using System.Collections.Generic;
using ObbeNex.DocView;
using Xamarin.Forms;
using ObbeNex.Controls;
using ObbeNex.Base;

namespace ObbeNex.DocView
{
    public abstract class CView_TabBase : CView
    {
        protected CTabHeaderCtrl m_TabHeaderCtrl;

        public CView_TabBase(CDocument _Doc) : base(_Doc)
        {
        }

        protected virtual void BuildTabHeaderCtrl()
        {
            var Array = new List<CTabHeaderCtrlItem>();
            CTabHeaderCtrlItem CurrentTab = AddTabs(Array);
            m_TabHeaderCtrl = new CTabHeaderCtrl(Array, CurrentTab, this, m_ShowTab);
        }

        protected override void AddContent(bool bIsHoriz, StackLayout Parent)
        {
            // Built once; later calls reuse the control and only reload it, so AddTabs runs just
            // on the first build.
            if (m_TabHeaderCtrl == null) { BuildTabHeaderCtrl(); }
            else m_TabHeaderCtrl.OnReload();

            Parent.Children.Add(m_TabHeaderCtrl.GetMainView());
            m_TabHeaderCtrl.InitFocus();
        }

        /// <summary>
        /// Only read when the control is built, so setting it later does not change an existing
        /// header.
        /// </summary>
        protected ObbeNex.Controls.T_ShowTabAs m_ShowTab = T_ShowTabAs.Text;

        protected abstract CTabHeaderCtrlItem AddTabs(List<CTabHeaderCtrlItem> Array);

        /// <summary>
        /// Needs AddContent to have run, since m_TabHeaderCtrl is null before that.
        /// </summary>
        public virtual void GotoTab(CTabHeaderCtrlItem Tab)
        {
            m_TabHeaderCtrl.OnTabChanged(Tab);
        }

        /// <summary>
        /// Returns the first item that is the same object or has an equal title; e.g. a tab titled
        /// "Daten" from an old list matches the new item with that title. A null tab or no match
        /// gives null.
        /// </summary>
        public static Controls.CTabHeaderCtrlItem GetEquivalentTab(CTabHeaderCtrlItem Tab, List<CTabHeaderCtrlItem> Array)
        {
            if (Tab == null)
                return null;
            foreach (CTabHeaderCtrlItem Item in Array)
            {
                if (Tab == Item)
                    return Item;
                if (Tab.m_Title.CompareTo(Item.m_Title) == 0)
                    return Item;
            }
            return null;
        }
    }
}
