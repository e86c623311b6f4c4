/*
 * Singleton wrapper around the platform notifier, which it takes from CPlattformSpecific the first
 * time Current is read. Every call degrades quietly when no implementation is present. The static
 * Do helpers post their work to the UI thread, while the callback form of Notify awaits the task
 * on a thread-pool thread.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PlattformSpecific.NotificationImpl
{
    public class CNotificator : INotificator, IShowToast
    {
        INotificator m_Impl;
        static CNotificator _Current;

        public static CNotificator Current
        {
            get
            {
                if (_Current == null)
                    _Current = new CNotificator();
                return _Current;
            }
        }

        private CNotificator()
        {
            // The implementation is captured only once; a later Initialize call does not reach an
            // instance that already exists.
            m_Impl = CPlattformSpecific.Current.m_Notificator;
        }

        public void ShowToast(IToastOptions options, ToastNotificatorDuration Duration)
        {
            m_Impl?.ShowToast(options, Duration);
        }

        public Task<INotificationResult> Notify(INotificationOptions options)
        {
            if (m_Impl == null)
                return Task.FromResult<INotificationResult>(new NotificationResult { Action = NotificationAction.Failed });
            return m_Impl.Notify(options);
        }

        public void Notify(Action<INotificationResult> callback, INotificationOptions options)
        {
            // The callback runs on the thread-pool thread after the await, not on the UI thread; a
            // null callback simply discards the result.
            Task.Run(async () =>
            {
                var result = await Notify(options);
                callback?.Invoke(result);
	        });
        }

        public Task<IList<INotificationData>> GetDeliveredNotifications()
        {
            // Falls back to an empty list when no implementation exists.
            return m_Impl?.GetDeliveredNotifications() ?? Task.FromResult<IList<INotificationData>>(new List<INotificationData>());
        }

        public void CancelAllDelivered()
        {
            m_Impl?.CancelAllDelivered();
        }

        public static void DoShowToast(IToastOptions options, ToastNotificatorDuration Duration = ToastNotificatorDuration.Short)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Current.ShowToast(options, Duration);
            });
        }

        public static void DoShowToast(String Description, ToastNotificatorDuration Duration = ToastNotificatorDuration.Short)
        {
            // Uses an empty title with the given description.
            DoShowToast("", Description, Duration);
        }

        public static void DoShowToast(String _Title, String _Description, ToastNotificatorDuration Duration = ToastNotificatorDuration.Short)
        {
            DoShowToast(new ToastOptions()
            {
                Description = _Description,
                Title = _Title
            }, Duration);
        }

        public static void DoNotify(String _Title, String _Description)
        {
            var opt = new NotificationOptions()
            {
                Description = _Description,
                Title = _Title,
                IsClickable = false
            };
            Device.BeginInvokeOnMainThread(() =>
            {
                // A null callback means the result is dropped; the notification is built as not
                // clickable.
                Current.Notify(null, opt);
            });
        }
    }
}
