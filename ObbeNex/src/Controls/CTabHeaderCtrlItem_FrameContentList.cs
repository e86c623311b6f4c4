/*
 * Tab item whose content is a CFrameContentGrid built from a list of CFrameContent that the
 * subclass fills in GetFrameContentList. The grid and m_Content are created in OnFirstEnterPage,
 * so UpdateContent only works after that call. OnShow and OnHide are passed on to every entry in
 * the list.
 */
using System.Collections.Generic;
using ObbeNex.DocView;
using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.Controls
{
    public abstract class CTabHeaderCtrlItem_FrameContentList : CTabHeaderCtrlItem
    {
        protected CFrameContentGrid m_FrameContentGrid;
        public PageBaseWithProgress m_ParentContentPage;
        protected List<CFrameContent> m_ContentList = new List<CFrameContent>();

        /// <summary>
        /// Given to the CFrameContentGrid constructor, so a subclass must set it before
        /// OnFirstEnterPage for it to take effect.
        /// </summary>
        protected bool m_bUseScrollViewAsParent = true;

        public CTabHeaderCtrlItem_FrameContentList(PageBaseWithProgress _ParentContentPage, string _Title, string _IconID = null)
            : base(_Title, _IconID)
        {
            m_ParentContentPage = _ParentContentPage;
        }

        protected abstract void GetFrameContentList(List<CFrameContent> content);

        public override void OnFirstEnterPage()
        {
            base.OnFirstEnterPage();
            // Cleared before refilling so repeated first entries do not pile up duplicate entries.
            m_ContentList.Clear();
            GetFrameContentList(m_ContentList);
            m_FrameContentGrid = new CFrameContentGrid(m_ParentContentPage, m_ContentList, m_bUseScrollViewAsParent);
            m_Content = m_FrameContentGrid.GetMainView();
        }

        public override void OnShow()
        {
            base.OnShow();
            foreach (var item in m_ContentList)
            {
                item.OnShow();
            }
        }

        public override void OnHide()
        {
            base.OnHide();
            foreach (var item in m_ContentList)
            {
                item.OnHide();
            }
        }
        /// <summary>
        /// Rebuilds the list and gives it to the existing grid instead of creating a new one, so
        /// m_Content stays the same view.
        /// </summary>
        protected void UpdateContent()
        {
            m_ContentList.Clear();
            GetFrameContentList(m_ContentList);
            m_FrameContentGrid.UpdateContent(m_ContentList);
        }
    }
}
