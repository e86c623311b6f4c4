/*
 * Host of a selection label: it receives select-all, deselect-all or toggle requests and supplies
 * its page.
 */
using ObbeNex.DataTemplates;
using ObbeNex.Pages;
using Xamarin.Forms;

namespace ObbeNex.Controls
{
    public interface ILabelCurrentSelectionsParent
    {
        void OnSelectAll(T_SelectAll Mode);

        PageBaseWithProgress GetParent();
    }
}
