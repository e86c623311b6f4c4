/*
 * Builds Notification.Builder objects for two kinds of notification, one audible and one silent.
 * On Android O and later, each call registers its channel with the NotificationManager and binds
 * the builder to that channel id. Registering an existing id again does not create a duplicate. On
 * older versions, which have no channels, priority and defaults set on the builder give a similar
 * effect.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using System.Linq;

namespace PlattformSpecific.Android.NotificationImpl
{
    public static class NotificationHelper
    {
        private const string LOUD_NOTIFICATION_CHANNEL_ID = "MF1000";
        private const string LOUD_NOTIFICATION_CHANNEL_NAME = "MF Wichtige Info";

        private const string SILENT_NOTIFICATION_CHANNEL_ID = "MF1001";
        private const string SILENT_NOTIFICATION_CHANNEL_NAME = "MF Info";

        public static Notification.Builder CreateNotificationBuilderWithSoundVibrationAndLight(Context ctx)
        {
            // Channels exist only from API 26 (O); there sound, lights and vibration belong to the
            // channel, not to the single notification.
            if (Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.O)
            {
                // The loud channel uses a higher importance than the silent one (Default vs Low).
                NotificationChannel channel = new NotificationChannel(LOUD_NOTIFICATION_CHANNEL_ID, LOUD_NOTIFICATION_CHANNEL_NAME, NotificationImportance.Default);
                channel.EnableLights(true);
                channel.LightColor = global::Android.Graphics.Color.Blue;
                channel.EnableVibration(true);
                // Values are milliseconds: a 100 ms delay first, then alternating vibrate and
                // pause durations.
                channel.SetVibrationPattern(new long[] { 100, 200, 300, 400, 500, 400, 300, 200, 400 });
                NotificationManager manager = (NotificationManager)ctx.GetSystemService(Context.NotificationService);
                manager.CreateNotificationChannel(channel);

                return new Notification.Builder(ctx, LOUD_NOTIFICATION_CHANNEL_ID);
            }
            else
            {
                // Before O, High priority plus all defaults (sound, vibration, lights) give the
                // audible behavior.
                Notification.Builder notiBuilder = new Notification.Builder(ctx);
                notiBuilder.SetPriority((int)NotificationPriority.High);
                notiBuilder.SetDefaults(NotificationDefaults.All);
                return notiBuilder;
            }
        }
        public static Notification.Builder CreateSilentNotification(Context ctx)
        {
            Notification.Builder notiBuilder;
            if (Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.O)
            {
                // Low importance shows the notification without sound, unlike the Default
                // importance of the audible channel.
                NotificationChannel channel = new NotificationChannel(SILENT_NOTIFICATION_CHANNEL_ID, SILENT_NOTIFICATION_CHANNEL_NAME, NotificationImportance.Low);
                channel.EnableLights(false);
                channel.EnableVibration(false);
                NotificationManager manager = (NotificationManager)ctx.GetSystemService(Context.NotificationService);
                manager.CreateNotificationChannel(channel);

                notiBuilder = new Notification.Builder(ctx, SILENT_NOTIFICATION_CHANNEL_ID);
            }
            else
            {
                notiBuilder = new Notification.Builder(ctx);
                notiBuilder.SetPriority((int)NotificationPriority.Default);
            }
            // Set in both branches: the notification stays on this device and is not bridged to
            // connected devices.
            notiBuilder.SetLocalOnly(true);
            return notiBuilder;
        }
    }
}
