/*
 * Base for tabs of the program information page; it passes the parent page and title on, with null
 * as the third base argument.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DocView;
using Xamarin.Essentials;

namespace ObbeNex.Pages
{
    public abstract class PageProgrammInformationTab : CTabHeaderCtrlItem_FrameContentList
    {
        public PageProgrammInformationTab(PageBaseWithProgress _Parent, string _Title) : base(_Parent, _Title, null)
        {
        }
    }
}
