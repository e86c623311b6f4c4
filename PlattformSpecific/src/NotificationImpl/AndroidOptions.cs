/*
 * Android notification options; both button texts default to German labels, and no small icon is
 * set.
 */
namespace PlattformSpecific.NotificationImpl
{
    public class AndroidOptions : IAndroidOptions
    {
        public int? SmallDrawableIcon { get; set; }
        public string DismissText { get; set; } = "Verwerfen";
        public string ViewText { get; set; } = "Anzeigen";
    }
}
