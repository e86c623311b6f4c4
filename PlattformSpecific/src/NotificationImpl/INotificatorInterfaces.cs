/*
 * Declares the platform notification contract. A notifier takes options with per-platform settings
 * for Windows, Android and iOS, and returns a result carrying the action that ended the
 * notification. It can also list or clear delivered notifications. Toasts are a separate, simpler
 * path with only a title, a description and a duration.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PlattformSpecific.NotificationImpl
{
    public interface IAndroidOptions
    {
        int? SmallDrawableIcon { get; set; }

        string ViewText { get; set; }
        
        string DismissText { get; set; }
    }
    public interface INotificationData
    {
        string Id { get; set; }
        string Title { get; }
        string Description { get; }
        DateTime Delivered { get; }
    }
    public interface INotificationOptions
    {
        string Title { get; }
        string Description { get; }

        bool IsClickable { get; }

        bool ClearFromHistory { get; }

        IDictionary<string, string> CustomArgs { get; }

        IWindowsOptions WindowsOptions { get; }
        IAndroidOptions AndroidOptions { get; }
        IiOSOptions iOSOptions { get; }
    }
    public interface INotificationResult
    {              
        NotificationAction Action { get; set; }
    }
    /// <summary>
    /// Every notifier must also show toasts through the inherited ShowToast.
    /// </summary>
    public interface INotificator:IShowToast
    {
        Task<INotificationResult> Notify(INotificationOptions options);
        Task<IList<INotificationData>> GetDeliveredNotifications();
        void CancelAllDelivered();
    }

    public interface IShowToast
    {
        void ShowToast(IToastOptions options, ToastNotificatorDuration Duration);
    }

    public interface IToastData
    {
        string Title { get; }
        string Description { get; }
    }
    public interface IToastOptions
    {
        string Title { get; }
        string Description { get; }
    }
    public interface IWindowsOptions
    {
        string LogoUri { get; set; }
    }

    /// <summary>
    /// Members are distinct powers of two, so one result may combine several with bitwise OR; test
    /// them with HasFlag or a mask.
    /// </summary>
    [Flags]
    public enum NotificationAction
	{
        Timeout = 1,
        Clicked = 2,
        Dismissed = 4,
        ApplicationHidden = 8,
        Failed = 16,
        NotApplicable = 32
    }

    /// <summary>
    /// Without explicit values these are 0, 1 and 2 in declaration order, so Medium is numerically
    /// the largest.
    /// </summary>
    public enum ToastNotificatorDuration
    {
        Short, 
        Long,
        Medium
    }
}
