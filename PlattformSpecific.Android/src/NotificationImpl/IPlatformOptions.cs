namespace PlattformSpecific.Android.NotificationImpl
{
    /// <summary>
    /// Read-only options that Notification_Android passes to the builder's Init.
    /// </summary>
    public interface IPlatformOptions
    {
        /// <summary>
        /// Set a custom small icon. If not, using Application Icon by default
        /// </summary>
        int? SmallIconDrawable { get; }
    }
}
