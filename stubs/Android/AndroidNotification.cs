// Stand-in for Mono.Android's notification API (Android.App.Notification/.Builder/.BigTextStyle, NotificationChannel,
// NotificationManager, Android.Service.Notification.StatusBarNotification): posted notifications stay in the
// manager's active list, which the host prints (AndroidHostRuntime.Notifications).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Service.Notification;

namespace Android.App
{
    public enum NotificationImportance
    {
        Low = 2, Default = 3
    }

    public enum NotificationPriority
    {
        Default = 0, High = 1
    }

    [Flags]
    public enum NotificationDefaults
    {
        All = -1
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id; Name = name; Importance = importance;
        }

        public string Id { get; }
        public string Name { get; set; }
        public NotificationImportance Importance { get; set; }
        public int LightColor { get; set; }
        public bool ShouldShowLights { get; private set; }
        public bool ShouldVibrate { get; private set; }

        public void EnableLights(bool lights) => ShouldShowLights = lights;
        public void EnableVibration(bool vibration) => ShouldVibrate = vibration;
        public void SetVibrationPattern(long[] pattern) { VibrationPattern = pattern; ShouldVibrate = pattern != null && pattern.Length > 0; }
        public long[] VibrationPattern { get; private set; }
    }

    public class Notification : Java.Lang.Object
    {
        public const string ExtraTitle = "android.title";
        public const string ExtraText = "android.text";
        public const string ExtraBigText = "android.bigText";

        public Bundle Extras { get; } = new Bundle();
        public string ChannelId { get; internal set; }
        public int SmallIcon { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public bool LocalOnly { get; internal set; }
        public int Priority { get; internal set; }
        public NotificationDefaults Defaults { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
        public IList<Action> Actions { get; } = new List<Action>();

        public class Action : Java.Lang.Object
        {
            public Action(int icon, string title, PendingIntent intent) { Icon = icon; Title = title; ActionIntent = intent; }
            public int Icon { get; }
            public string Title { get; }
            public PendingIntent ActionIntent { get; }
        }

        public abstract class Style : Java.Lang.Object
        {
            internal abstract void Apply(Notification n);
        }

        public class BigTextStyle : Style
        {
            string m_Text;
            public BigTextStyle BigText(string text) { m_Text = text; return this; }
            internal override void Apply(Notification n)
            {
                if (m_Text != null) n.Extras.PutString(ExtraBigText, m_Text);
            }
        }

        public class Builder : Java.Lang.Object
        {
            readonly Notification m_N = new Notification();
            Style m_Style;

            /// <summary>
            /// Setting no channel leaves ChannelId null, so a notification built with this
            /// constructor has no created channel and Notify always drops it in this stub.
            /// </summary>
            public Builder(Context context) { }
            public Builder(Context context, string channelId) { m_N.ChannelId = channelId; }

            public Builder SetContentTitle(string title) { m_N.Extras.PutString(ExtraTitle, title); return this; }
            public Builder SetContentText(string text) { m_N.Extras.PutString(ExtraText, text); return this; }
            public Builder SetSmallIcon(int icon) { m_N.SmallIcon = icon; return this; }
            public Builder SetAutoCancel(bool autoCancel) { m_N.AutoCancel = autoCancel; return this; }
            public Builder SetLocalOnly(bool localOnly) { m_N.LocalOnly = localOnly; return this; }
            public Builder SetPriority(int priority) { m_N.Priority = priority; return this; }
            public Builder SetDefaults(NotificationDefaults defaults) { m_N.Defaults = defaults; return this; }
            public Builder SetContentIntent(PendingIntent intent) { m_N.ContentIntent = intent; return this; }
            public Builder AddAction(int icon, string title, PendingIntent intent) { m_N.Actions.Add(new Action(icon, title, intent)); return this; }
            public Builder SetStyle(Style style) { m_Style = style; return this; }

            public Notification Build()
            {
                m_Style?.Apply(m_N);
                return m_N;
            }
        }
    }

    /// <summary>The status bar: channels and the list of posted (active) notifications.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        readonly Dictionary<string, NotificationChannel> m_Channels = new Dictionary<string, NotificationChannel>();
        readonly List<StatusBarNotification> m_Active = new List<StatusBarNotification>();

        /// <summary>Registers a channel; an existing channel keeps its settings, only its name changes.</summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (m_Active)
            {
                if (m_Channels.TryGetValue(channel.Id, out var old))
                    old.Name = channel.Name;
                else
                    m_Channels[channel.Id] = channel;
            }
        }

        public void Notify(int id, Notification notification) => Notify(null, id, notification);

        /// <summary>
        /// Posts (or replaces, same tag and id) a notification. As on Android 8+, one without a created channel
        /// is dropped and one without a small icon is rejected.
        /// </summary>
        public void Notify(string tag, int id, Notification notification)
        {
            if (notification.SmallIcon == 0)
                throw new ArgumentException("Invalid notification (no valid small icon): " + notification);
            lock (m_Active)
            {
                // Build.VERSION.SdkInt is fixed to R in this stub, so this channel check always
                // runs and a notification whose channel was never created is always dropped; a
                // device below Android 8 would post it without a channel.
                if (global::Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.O && !m_Channels.ContainsKey(notification.ChannelId ?? ""))
                {
                    System.Diagnostics.Debug.WriteLine("NotificationService: No Channel found for notification id " + id + ", channel " + notification.ChannelId);
                    return;
                }
                m_Active.RemoveAll(s => s.Id == id && s.Tag == tag);
                m_Active.Add(new StatusBarNotification(tag, id, notification, DateTimeOffset.Now.ToUnixTimeMilliseconds()));
            }
        }

        public void Cancel(int id) => Cancel(null, id);
        public void Cancel(string tag, int id) { lock (m_Active) m_Active.RemoveAll(s => s.Id == id && s.Tag == tag); }
        public void CancelAll() { lock (m_Active) m_Active.Clear(); }
        public StatusBarNotification[] GetActiveNotifications() { lock (m_Active) return m_Active.ToArray(); }
    }
}

namespace Android.Service.Notification
{
    public class StatusBarNotification : Java.Lang.Object
    {
        public StatusBarNotification(string tag, int id, global::Android.App.Notification notification, long postTime)
        {
            Tag = tag; Id = id; Notification = notification; PostTime = postTime;
        }

        public string Tag { get; }
        public int Id { get; }
        public global::Android.App.Notification Notification { get; }
        public long PostTime { get; }
    }
}
