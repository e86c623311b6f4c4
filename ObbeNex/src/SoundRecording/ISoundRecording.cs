/*
 * Platform audio service for recording, playback and speech-to-text; each is started
 * asynchronously with a stop callback and stopped separately, and the service also reports speech
 * support and the file extension.
 */
using System.Threading.Tasks;

namespace ObbeNex.SoundRecording
{
    public interface ISoundRecording
    {
        Task<string> StartRecording(string Filename, T_OnRecordStopped _OnRecordStopped);

        Task StoppRecording();

        Task<string> StartPlay(string Filename, T_OnPlayStopped _OnPlayStopped);

        Task StoppPlay();

        bool SupportSpeechStartStop();

        Task<string> StartSpeechToText(T_OnVoiceToText _OnVoiceToText);

        Task StoppSpeechToText();

        Task CancelSpeechToText();

        string GetExtension();
    }
}
