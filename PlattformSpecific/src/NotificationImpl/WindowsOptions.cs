/*
 * Windows notification options that hold only a logo URI string.
 */
namespace PlattformSpecific.NotificationImpl
{
    public class WindowsOptions : IWindowsOptions
    {
        public string LogoUri { get; set; }
    }
}
