/*
 * A bottom toolbar that indents its shortcuts by 10 on the left and fixes both heights to the
 * default icon size plus 4.
 */
using Xamarin.Forms;
using ObbeNex.Pages;

namespace ObbeNex.Base
{
    public class CToolbarUnten : CToolbar
    {
        public CToolbarUnten() : base()
        {
            m_ScrollView.Padding = new Thickness(10, 0, 0, 0);

            m_ShortcutContainer.HeightRequest = CCommon.DefaultIconSize + 4;
            m_ScrollView.HeightRequest = CCommon.DefaultIconSize + 4;
        }
    }
}
