/*
 * A list view typed for photo documentation items; it adds nothing to its base.
 */
using ObbeNex.Controls;
using ObbeNex.AlmeNo;
using ObbeNex.Pages;
using Xamarin.Forms;

namespace FenbeVan.FotoDoku
{
    public class CFotoDokuListView : MFListView<XmlElement_ReSyncVonPC_FotoDoku_SingleItem>
    {
        public CFotoDokuListView() : base()
        {
        }
    }
}
