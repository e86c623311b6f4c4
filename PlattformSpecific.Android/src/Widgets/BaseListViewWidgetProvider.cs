/*
 * Abstract base for list-view widget providers; it adds nothing to BaseWidgetProvider's update
 * handling.
 */
using Android.Appwidget;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using ObbeNex;
using ObbeNex.XMLHelper;
using PlattformSpecific.Android;
using PlattformSpecific.Android.Base;
using Resource = PlattformSpecific.Android.Resource;

namespace PlattformSpecific.Android.Widgets
{
    public abstract class BaseListViewWidgetProvider : BaseWidgetProvider
    {
    }
}
