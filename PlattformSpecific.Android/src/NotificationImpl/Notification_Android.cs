/*
 * Implements the notification and toast interfaces on Android by delegating to a
 * NotificationBuilder. The constructor substitutes default options with a fixed small icon when
 * none are passed and initializes the builder with them before any other use. Each operation looks
 * up the most recent Android context from CGlobalContextVerwaltung_Android when it runs. Notify
 * does its work on a thread-pool task, while the delivered-notifications query returns an already
 * completed task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.OS;
using Android.Graphics;
using Android.App;
using Android.Content;
using Android.Widget;

using PlattformSpecific.NotificationImpl;


namespace PlattformSpecific.Android.NotificationImpl
{
    public class Notification_Android : PlattformSpecific.NotificationImpl.INotificator, IShowToast
    {
        private IPlatformOptions _androidOptions;

        private NotificationBuilder _notificationBuilder;


        //============================================================================================
        public Notification_Android(IPlatformOptions androidOptions = null)
        {
            _notificationBuilder = new NotificationBuilder();
            if (androidOptions == null)
            {

                // Without options, a PlatformOptions holding a fixed drawable resource id is used.
                _androidOptions = new PlatformOptions
                {
                    SmallIconDrawable = 17301659,
                };
            }
            else
            {
                _androidOptions = androidOptions;
            }

            _notificationBuilder.Init(_androidOptions);
        }





        //============================================================================================
        public Task<INotificationResult> Notify(INotificationOptions options)
        {
            // Building and posting run off the caller's thread. The context is fetched inside the
            // task, so it is the one current when the task runs.
            return Task.Run(() =>
            {
                var evtCtx = CGlobalContextVerwaltung_Android.GetLastContext();
                return _notificationBuilder.Notify(evtCtx, options);
            });
        }


        internal int GetNextNotificationID()
        {
            return _notificationBuilder.GetNextNotificationID();
        }

        public void CancelAllDelivered()
        {
            var evtCtx = CGlobalContextVerwaltung_Android.GetLastContext();
            _notificationBuilder.CancelAll(evtCtx);
        }

        public Task<IList<INotificationData>> GetDeliveredNotifications()
        {
            var evtCtx = CGlobalContextVerwaltung_Android.GetLastContext();
            // The list is built synchronously and wrapped in a completed task.
            return Task.FromResult(_notificationBuilder.GetDeliveredNotifications(evtCtx));
        }

        /// ----------------------------------------------------------------------------------
        private string GetToastText(IToastOptions options)
        {
            // Title "A" and description "B" give "A\nB". If only one is set, that one is returned
            // alone. If both are empty, the description is returned as it is, either null or
            // empty.
            if (string.IsNullOrEmpty(options.Title))
                return options.Description;

            if (string.IsNullOrEmpty(options.Description))
                return options.Title;

            return options.Title + "\n" + options.Description;
        }


        /// ----------------------------------------------------------------------------------
        public void ShowToast(IToastOptions options, ToastNotificatorDuration Duration)
        {
            // Any duration other than Short maps to ToastLength.Long.
            Toast toast = Toast.MakeText(CGlobalContextVerwaltung_Android.GetLastContext(), GetToastText(options), Duration == ToastNotificatorDuration.Short ? ToastLength.Short : ToastLength.Long);
            toast.Show();
        }

    }
}
