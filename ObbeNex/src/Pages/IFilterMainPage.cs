/*
 * Filter page that can move to a new parent page, exposes its tab, and saves and restores its
 * state.
 */
using ObbeNex.Controls;

namespace ObbeNex.Pages
{
    public interface IFilterMainPage
    {
        void SetNewPageParent(PageBaseWithProgress Page);

        CTabHeaderCtrlItem GetTab();

        void SaveState();

        void ResetFromSavedState();
    }
}
