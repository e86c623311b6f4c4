/*
 * Abstract content page that subclasses lay out through UpdateLayout; it also records how it
 * should react when the iOS keyboard shows.
 */
using Xamarin.Forms;

namespace PlattformSpecific
{
    public abstract class KeyboardResizingAwareContentPage : ContentPage
    {
        public enum T_IOS_ON_KEYBOARD_SHOW
        {
            NOREACT = 0,
            PADDING = 1,
            RESIZE = 2,
            SCROLL = 3,
            NOTHING_ON_KEYBOARD_SHOW = NOREACT
        }

        public T_IOS_ON_KEYBOARD_SHOW m_IOS_ON_KEYBOARD_SHOW = T_IOS_ON_KEYBOARD_SHOW.RESIZE;

        public abstract void UpdateLayout();

        public Editor m_ShrinkForIOSKeyboard;

        public void SetShrinkForIOSKeyboard(Editor ed)
        {
            // On other platforms the editor is ignored and the field keeps its previous value.
            if (Device.RuntimePlatform == "iOS")
                m_ShrinkForIOSKeyboard = ed;
        }
    }
}
