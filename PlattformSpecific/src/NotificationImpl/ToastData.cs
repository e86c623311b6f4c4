/*
 * Plain title and description record implementing IToastData.
 */
namespace PlattformSpecific.NotificationImpl
{
    public class ToastData : IToastData
    {
        public string Title { get; set; }

        public string Description { get; set; }
    }
}
