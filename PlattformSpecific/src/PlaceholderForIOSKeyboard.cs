/*
 * BoxView subclass that adds no members of its own.
 */
using Xamarin.Forms;

namespace PlattformSpecific
{
    public class PlaceholderForIOSKeyboard : BoxView
    {
        public PlaceholderForIOSKeyboard()
        {
        }
    }
}
