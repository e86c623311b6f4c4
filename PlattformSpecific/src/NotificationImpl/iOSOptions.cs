/*
 * Empty implementation of IiOSOptions; it adds no settings.
 */
namespace PlattformSpecific.NotificationImpl
{
    public class iOSOptions : IiOSOptions
    {
    }
}
