/*
 * Plain data record for a delivered notification: id, title, description and delivery time.
 */
using System;

namespace PlattformSpecific.NotificationImpl
{
    public class NotificationData : INotificationData
    {
        public string Id { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public DateTime Delivered { get; set; }
    }
}
