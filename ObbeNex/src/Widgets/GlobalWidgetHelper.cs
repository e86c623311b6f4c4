/*
 * Shared widget limits: a list view widget text line is capped at length 100.
 */
namespace ObbeNex.Widgets
{
    public static class GlobalWidgetHelper
    {
        public const int MaxListViewWidgetTextLineLength = 100;
    }
}
