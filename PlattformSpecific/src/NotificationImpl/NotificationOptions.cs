/*
 * Holds the settings of one notification, with every property preset so a new instance works
 * unchanged: empty texts, clickable, kept in history, no custom arguments and default options per
 * platform.
 */
using System;
using System.Collections.Generic;

namespace PlattformSpecific.NotificationImpl
{
    public class NotificationOptions : INotificationOptions
    {
        public string Title { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public bool IsClickable { get; set; } = true;
        public bool ClearFromHistory { get; set; } = false;
        public IDictionary<string, string> CustomArgs { get; set; } = new Dictionary<string, string>();
        public IWindowsOptions WindowsOptions { get; set; } = new WindowsOptions();
        public IAndroidOptions AndroidOptions { get; set; } = new AndroidOptions();
        public IiOSOptions iOSOptions { get; set; } = new iOSOptions();
    }
}
