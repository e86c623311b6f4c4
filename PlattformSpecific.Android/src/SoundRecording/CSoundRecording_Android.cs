/*
 * Implements the shared ISoundRecording interface on Android by combining three helpers. The first
 * records audio, the second plays audio back, and the third runs the system speech recognizer.
 * Each interface method forwards to one of them unchanged. The helpers keep their own state, so
 * recording, playback and speech-to-text can each be started and stopped separately. Playback and
 * recording are created with the object; speech-to-text is created in the constructor.
 */
using Android.Media;
using PlattformSpecific.Android.Base;
using Java.Lang;
using ObbeNex.SoundRecording;
using System.Threading.Tasks;

namespace PlattformSpecific.Android.SoundRecording
{
    public class CSoundRecording_Android : ISoundRecording
    {
        CSpeechToText_Android m_SpeechToText;
        CPlayback_Android m_Playback = new CPlayback_Android();
        CRecording_Android m_Recording = new CRecording_Android();
        public CSoundRecording_Android()
        {
            m_SpeechToText = new CSpeechToText_Android();
        }
        public string GetExtension()
        {
            return m_Recording.GetExtension();
        }
        public Task<string> StartRecording(string Filename, T_OnRecordStopped _OnRecordStopped)
        {
            return m_Recording.StartRecording(Filename, _OnRecordStopped);
        }
        public Task StoppRecording()
        {
            return m_Recording.StoppRecording();
        }

        public Task<string> StartPlay(string Filename, T_OnPlayStopped _OnPlayStopped)
        {
            return m_Playback.StartPlay(Filename, _OnPlayStopped);
        }
        public Task StoppPlay()
        {
            return m_Playback.StoppPlay();
        }

        public Task<string> StartSpeechToText(T_OnVoiceToText _OnVoiceToText)
        {
            return m_SpeechToText.StartSpeechToText(_OnVoiceToText);
        }
        public Task StoppSpeechToText()
        {
            return m_SpeechToText.StoppSpeechToText();
        }
        public Task CancelSpeechToText()
        {
            return m_SpeechToText.CancelSpeechToText();
        }
        public bool SupportSpeechStartStop()
        {
            return m_SpeechToText.SupportSpeechStartStop();
        }
    }
}
