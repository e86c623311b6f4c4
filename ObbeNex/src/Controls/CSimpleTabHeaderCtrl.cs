/*
 * Lets a tab header be built from plain name and callback pairs. Each item has no icon and runs
 * its callback whenever the tab is shown; the control copies the item list into a list of the base
 * item type and leaves the rest to CTabHeaderCtrl.
 */
using ObbeNex.Pages;
using System.Collections.Generic;
using Xamarin.Forms;

namespace ObbeNex.Controls
{
    public class CSimpleTabHeaderCtrlItem : CTabHeaderCtrlItem
    {
        private System.Action m_Action;

        /// <summary>
        /// Passes null as the icon ID, so these items have a title only.
        /// </summary>
        public CSimpleTabHeaderCtrlItem(string _Name, System.Action _action) : base(_Name, null)
        {
            m_Action = _action;
        }

        /// <summary>
        /// Replaces the base OnShow without calling it; a null callback makes showing the tab do
        /// nothing.
        /// </summary>
        public override void OnShow()
        {
            m_Action?.Invoke();
        }
    }

    public class CSimpleTabHeaderCtrl: CTabHeaderCtrl
    {
        /// <summary>
        /// The list is copied, so items added to _TabArray afterwards do not reach m_TabArray; a
        /// null _CurTab makes the base constructor pick the first item.
        /// </summary>
        public CSimpleTabHeaderCtrl(List<CSimpleTabHeaderCtrlItem> _TabArray, CSimpleTabHeaderCtrlItem _CurTab, PageBaseWithProgress _Parent, T_ShowTabAs _ShowTab = T_ShowTabAs.Text)
            : base(new List<CTabHeaderCtrlItem>(_TabArray) ,_CurTab, _Parent, _ShowTab)
        {
        }
    }
}
