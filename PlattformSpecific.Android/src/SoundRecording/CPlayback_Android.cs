using Android.Media;
using Android.Telephony;
using Java.Lang;
using System;
using System.Threading.Tasks;
using ObbeNex.SoundRecording;
using PlattformSpecific.Android;
using PlattformSpecific.Android.Base;
using Xamarin.Forms;

namespace PlattformSpecific.Android.SoundRecording
{
    /// <summary>
    /// Plays one audio file at a time with Android's MediaPlayer. StartPlay prepares the player
    /// synchronously and starts it. The player's completion event is forwarded to the caller's
    /// callback on the UI thread. StoppPlay unhooks the event, stops the player and releases it.
    /// Reaching the end of the file does not clear bIsPlayback, so StoppPlay is still the call that
    /// frees the player.
    /// </summary>
    internal class CPlayback_Android
    {
        MediaPlayer playback;
        bool bIsPlayback = false;
        private T_OnPlayStopped m_OnPlayStopped;

        public Task<string> StartPlay(string Filename, T_OnPlayStopped _OnPlayStopped)
        {
            m_OnPlayStopped = _OnPlayStopped;

            playback = new MediaPlayer();
            playback.SetDataSource(Filename);
            playback.Completion += Playback_MediaEnded;
            bIsPlayback = true;

            // Prepare blocks until the source is ready; Start before it would be rejected by
            // MediaPlayer.
            playback.Prepare();
            playback.Start();

            return Task.FromResult("");
        }

        private void Playback_MediaEnded(object sender, EventArgs e)
        {
            //wurde auf main-Thread gerufen
            Device.BeginInvokeOnMainThread(
                () =>
                {
                    m_OnPlayStopped?.Invoke();
                }
            );
        }
        public Task StoppPlay()
        {
            // Without an active playback there is no player to release, so repeated stops are
            // harmless no-ops.
            if (!bIsPlayback)
                return Task.FromResult(true);

            bIsPlayback = false;
            try
            {
                // Unhooked first so that stopping cannot fire the completion callback.
                playback.Completion -= Playback_MediaEnded;

                playback.Stop();
            }
            catch (System.Exception)  //Java.Lang.Exception, Java.Lang.IllegalStateException
            {
                              //Doppeltes abspielen alter Sprachnachrichten
            }
            playback.Release();
            playback = null;

            return Task.FromResult(true);
        }
    }
}
