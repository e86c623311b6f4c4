/*
 * List items whose background color the list can read and set.
 */
using Xamarin.Forms;

namespace ObbeNex.Base
{
    public interface IListViewItem
    {
        Color BkColor { set; get; }
    }
}
