/*
 * Carries the action a notification ended with, such as Failed.
 */
namespace PlattformSpecific.NotificationImpl
{
    public class NotificationResult : INotificationResult
    {
        public NotificationAction Action { get; set; }
    }
}
