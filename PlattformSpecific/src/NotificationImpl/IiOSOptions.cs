/*
 * Empty marker interface for iOS-specific notification options.
 */
namespace PlattformSpecific.NotificationImpl
{
    public interface IiOSOptions
    {
    }
}
