/*
 * Turns on iOS safe-area insets for a Xamarin.Forms page through its iOS platform-specific
 * configuration.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace ObbeNex
{
    public static class PlatformHelper
    {
        public static void Set_iOS_SafeArea(ContentPage Page, StackLayout m_MainPageContainer)
        {
            Page.On<iOS>().SetUseSafeArea(true);
        }
    }
}
