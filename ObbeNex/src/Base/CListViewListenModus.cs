/*
 * Selection action whose command forwards the chosen list item to OnSelectItem, silently ignoring
 * null and any object that is not a T.
 */
using Xamarin.Forms;

namespace ObbeNex.Base
{
    public abstract class CListViewListenModus<T> : CAction
    {
        public CListViewListenModus(string _Bezeichnung) : base(null, _Bezeichnung)
        {
            m_Command = new Command((o) => {
                OnBaseSelectItem(o);
            });
        }
        public void OnBaseSelectItem(object Item)
        {
            if (Item == null)
                return;

            if(Item is T item)
                OnSelectItem(item);
        }

        public abstract void OnSelectItem(T Item);
    }
}
