/*
 * Checks for dialog tabs: whether data is present, with an error message as output, and whether
 * data is required; the tab variant also supplies its header.
 */
using ObbeNex.Controls;

namespace ObbeNex.Pages
{
    public interface ITabbedDialogBase
    {
        bool HasData(out string Fehlermeldung);
        bool NeedData();
    }

    public interface ITabbedDialogBaseTab : ITabbedDialogBase
    {
        CTabHeaderCtrlItem GetTab();
    }
}
