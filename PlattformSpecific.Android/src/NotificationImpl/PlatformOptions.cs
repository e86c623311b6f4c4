/*
 * Settable IPlatformOptions holding an optional small-icon resource id.
 */
namespace PlattformSpecific.Android.NotificationImpl
{
    public class PlatformOptions : IPlatformOptions
    {
        public int? SmallIconDrawable { get; set; }
    }
}
