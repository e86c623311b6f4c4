/*
 * Toast text options; both strings default to empty rather than null.
 */
namespace PlattformSpecific.NotificationImpl
{
    public class ToastOptions : IToastOptions
    {
        public string Description { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
    }
}
