/*
 * Turns speech into text by launching Android's speech-recognition activity for one free-form
 * result. The request goes through the most recent main activity with request code 10. The handler
 * subscribes to that activity's result event and unsubscribes when code 10 comes back. A
 * successful result passes its first recognized phrase to the stored callback; a cancelled or
 * failed result passes null. The recognizer runs as a single request that cannot be stopped or
 * cancelled from here. The Stop and Cancel methods therefore do nothing, and
 * SupportSpeechStartStop reports false.
 */
using Android.Content;
using Android.Speech;
using System.Threading.Tasks;
using PlattformSpecific.Android.Base;
using Android.App;
using ObbeNex.SoundRecording;

namespace PlattformSpecific.Android.SoundRecording
{
    internal class CSpeechToText_Android
    {
        public CSpeechToText_Android()
        {
        }

        T_OnVoiceToText m_OnVoiceToText;
        public Task<string> StartSpeechToText(T_OnVoiceToText _OnVoiceToText)
        {
            // Kept in a field because the result arrives later through the activity's result
            // event, not through this call.
            m_OnVoiceToText = _OnVoiceToText;
            //https://stackoverflow.com/questions/41266841/how-to-properly-use-speech-to-text-in-a-xamarin-application
            var speechIntent = new Intent(RecognizerIntent.ActionRecognizeSpeech);
            speechIntent.PutExtra(RecognizerIntent.ExtraPrompt, "Bitte sprechen Sie jetzt");
            speechIntent.PutExtra(RecognizerIntent.ExtraLanguageModel, RecognizerIntent.LanguageModelFreeForm);
            // Only the first phrase is read by the handler, so one result is enough.
            speechIntent.PutExtra(RecognizerIntent.ExtraMaxResults, 1);

            AndroidMainActivity ma = CGlobalContextVerwaltung_Android.GetLastActivityType<AndroidMainActivity>();
            // With no main activity nothing is launched and no callback will ever fire, but an
            // empty string is still returned.
            if (ma != null)
            {
                ma.ActivityResult += HandleActivityResult;
                ma.StartActivityForResult(speechIntent, 10);
            }
            return Task.FromResult("");
        }

        public Task StoppSpeechToText()
        {
            return Task.FromResult(true);
        }

        public Task CancelSpeechToText()
        {
            return Task.FromResult(true);
        }
        public bool SupportSpeechStartStop()
        {
            return false;
        }

        void HandleActivityResult(object sender, ActivityResultEventArgs e)
        {
            // Other activity results raised on the same event are ignored.
            if (e.RequestCode == 10)
            {
                AndroidMainActivity ma = CGlobalContextVerwaltung_Android.GetLastActivityType<AndroidMainActivity>();
                if (ma != null)
                {
                    // Unsubscribing here means each start is matched by one handled result.
                    ma.ActivityResult -= HandleActivityResult;
                }
                if (e.ResultCode == Result.Ok)
                {
                    var speechtext = e.Data.GetStringArrayListExtra(RecognizerIntent.ExtraResults);
                    // An OK result with no phrases sends no callback.
                    if (speechtext != null && speechtext.Count > 0)
                    {
                        m_OnVoiceToText?.Invoke(speechtext[0], true);
                        return;
                    }
                }
                else
                {
                    m_OnVoiceToText?.Invoke(null, true);
                }
            }
        }
    }
}
