/*
 * Posts notifications through the system NotificationManager under ids from a counter shared by
 * the whole process, lists the active ones as NotificationData, and clears them. Notify chooses a
 * loud or a silent builder by IsClickable. For clickable notifications it creates two pending
 * intents that share the notification id: one starts the package's launcher activity and one
 * broadcasts to the nested receiver, which cancels the notification by that id. Calling Init is
 * optional; without it, the small icon falls back to the per-notification option or a fixed
 * numeric id.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Service.Notification;
using PlattformSpecific.NotificationImpl;

namespace PlattformSpecific.Android.NotificationImpl
{
    /// <summary>
    /// Baut die Benachrichtigungen und gibt sie an den NotificationManager des Systems. Anklickbare kommen
    /// laut (Ton, Vibration, Licht) mit "Anzeigen" (öffnet die App mit CustomArgs als Extras) und
    /// "Verwerfen"; nicht anklickbare still.
    /// </summary>
    public class NotificationBuilder
    {
        public const string NotificationId = "NotificationId";
        const string DismissAction = "PlattformSpecific.Android.NotificationImpl.DISMISS";

        /// <summary>
        /// Static, so ids stay distinct across all NotificationBuilder instances in the process; it
        /// starts at 0 and is incremented before use, so the first id is 1.
        /// </summary>
        static int m_LastNotificationID;
        IPlatformOptions m_Options;

        public void Init(IPlatformOptions options)
        {
            m_Options = options;
        }

        public int GetNextNotificationID()
        {
            // The atomic increment gives concurrent callers different values, e.g. two threads get
            // 1 and 2 rather than both getting 1.
            return Interlocked.Increment(ref m_LastNotificationID);
        }

        public INotificationResult Notify(Context context, INotificationOptions options)
        {
            if (context == null)
                return new NotificationResult { Action = NotificationAction.Failed };

            // This id is both the notification id and the PendingIntent request code, so each
            // notification keeps its own pending intents and UpdateCurrent does not overwrite the
            // extras of an earlier one.
            int id = GetNextNotificationID();
            var builder = options.IsClickable ? NotificationHelper.CreateNotificationBuilderWithSoundVibrationAndLight(context)
                                              : NotificationHelper.CreateSilentNotification(context);
            builder.SetContentTitle(options.Title)
                   .SetContentText(options.Description)
                   .SetStyle(new Notification.BigTextStyle().BigText(options.Description))
                   .SetSmallIcon(options.AndroidOptions?.SmallDrawableIcon ?? m_Options?.SmallIconDrawable ?? 17301659)
                   .SetAutoCancel(options.ClearFromHistory);

            if (options.IsClickable)
            {
                // Öffnet die App (Launcher-Activity des Pakets); die CustomArgs kommen als Extras mit.
                var intent = new Intent("android.intent.action.MAIN").AddCategory("android.intent.category.LAUNCHER").SetPackage(context.PackageName).PutExtra(NotificationId, id);
                if (options.CustomArgs != null)
                    foreach (var arg in options.CustomArgs)
                        intent.PutExtra(arg.Key, arg.Value);
                var viewIntent = PendingIntent.GetActivity(context, id, intent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
                // The intent is explicit to the receiver class and carries the same id, so
                // OnReceive cancels exactly this notification.
                var dismissIntent = PendingIntent.GetBroadcast(context, id, new Intent(context, typeof(NotificationDismissReceiver)).SetAction(DismissAction).PutExtra(NotificationId, id),
                                                               PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
                builder.SetContentIntent(viewIntent)
                       .AddAction(0, options.AndroidOptions?.ViewText ?? "Anzeigen", viewIntent)
                       .AddAction(0, options.AndroidOptions?.DismissText ?? "Verwerfen", dismissIntent);
            }

            GetManager(context).Notify(id, builder.Build());
            // On success the result is NotApplicable, because the user's choice is only known
            // later, in the launched activity or the receiver.
            return new NotificationResult { Action = NotificationAction.NotApplicable };
        }

        public void CancelAll(Context context)
        {
            // A null context is treated as nothing to cancel; GetDeliveredNotifications likewise
            // returns an empty list.
            if (context != null)
                GetManager(context).CancelAll();
        }

        public IList<INotificationData> GetDeliveredNotifications(Context context)
        {
            var list = new List<INotificationData>();
            if (context == null)
                return list;
            // Id is the int notification id as a string, and Delivered converts PostTime
            // (milliseconds since the Unix epoch) to local time.
            foreach (StatusBarNotification sbn in GetManager(context).GetActiveNotifications())
                list.Add(new NotificationData
                {
                    Id = sbn.Id.ToString(),
                    Title = sbn.Notification.Extras.GetString(Notification.ExtraTitle),
                    Description = sbn.Notification.Extras.GetString(Notification.ExtraText),
                    Delivered = DateTimeOffset.FromUnixTimeMilliseconds(sbn.PostTime).LocalDateTime
                });
            return list;
        }

        static NotificationManager GetManager(Context context)
        {
            return (NotificationManager)context.GetSystemService(Context.NotificationService);
        }

        /// <summary>
        /// "Verwerfen": entfernt die Benachrichtigung mit der Id aus dem Intent.
        /// </summary>
        public class NotificationDismissReceiver : BroadcastReceiver
        {
            public override void OnReceive(Context context, Intent intent)
            {
                // -1 marks a missing extra; because counter ids start at 1, the check skips only
                // intents without a usable id.
                int id = intent.GetIntExtra(NotificationId, -1);
                if (id >= 0)
                    GetManager(context).Cancel(id);
            }
        }
    }
}
