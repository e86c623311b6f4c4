/*
 * Start-button helper that places start views into a given StackLayout. Each view is appended as
 * the layout's last child.
 */
using ObbeNex.Base;
using Xamarin.Forms;

namespace ObbeNex.Pages
{
    public class PageWithStartButtonsStacklayoutHelper : PageWithStartButtonsHelper
    {
        internal StackLayout m_Parent = null;

        public PageWithStartButtonsStacklayoutHelper(StackLayout _sl)
        {
            m_Parent = _sl;
        }

        public override void AddToStartViews(View vw)
        {
            m_Parent.Children.Add(vw);
        }

        /// <summary>
        /// Returns the most recently appended child, or null when the layout has no children.
        /// </summary>
        public override View GetLastStartViews()
        {
            if (m_Parent.Children.Count == 0)
                return null;
            return m_Parent.Children[m_Parent.Children.Count - 1];
        }
    }
}
