/*
 * Checks that the notification and download wrappers fall back when no platform implementation
 * exists. It clears both fields on the shared CPlattformSpecific.Current and builds fresh wrappers
 * through their non-public constructors. It restores the saved fields in finally so other tests
 * keep the original state.
 */
using System;
using System.Threading.Tasks;
using PlattformSpecific;
using PlattformSpecific.Download;
using PlattformSpecific.NotificationImpl;
using Xunit;

namespace VelviRex.Tests
{
    public class PlattformSpecificTests
    {
        // The wrappers read CPlattformSpecific.Current once; a fresh instance through the private
        // constructor sees the state before Initialize, as on a platform without an implementation.
        static T CreateFresh<T>() => (T)Activator.CreateInstance(typeof(T), nonPublic: true);

        [Fact]
        public async Task WrapperOhneImplementierung_FallsBackAsDocumented()
        {
            var ps = CPlattformSpecific.Current;
            var (notificator, downloadManager) = (ps.m_Notificator, ps.m_DownloadManager);
            ps.m_Notificator = null;
            ps.m_DownloadManager = null;
            try
            {
                // Without implementations the network counts as metered, Notify returns Failed,
                // and the delivered list is empty.
                Assert.True(CreateFresh<CDownloadManager>().IsCurrentNetworkMetered());
                var result = await CreateFresh<CNotificator>().Notify(new NotificationOptions { Title = "T", Description = "D" });
                Assert.Equal(NotificationAction.Failed, result.Action);
                Assert.Empty(await CreateFresh<CNotificator>().GetDeliveredNotifications());
            }
            finally
            {
                (ps.m_Notificator, ps.m_DownloadManager) = (notificator, downloadManager);
            }
        }
    }
}
