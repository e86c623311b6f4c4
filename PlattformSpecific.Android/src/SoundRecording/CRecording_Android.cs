/*
 * Records microphone audio to an AAC-in-MPEG-4 file with Android's MediaRecorder. StartRecording
 * returns an empty string on success, or an error text that the caller can show. StoppRecording
 * stops and releases the recorder and resets the state, so a new recording can start. The
 * IsRecording flag blocks a second start and turns a stop without a recording into a no-op.
 */
using Android.Media;
using Java.Lang;
using System;
using System.Threading.Tasks;
using ObbeNex.SoundRecording;
using PlattformSpecific.Android;
using PlattformSpecific.Android.Base;

namespace PlattformSpecific.Android.SoundRecording
{
    internal class CRecording_Android
    {
        MediaRecorder capture;
        T_OnRecordStopped m_OnRecordStopped;
        bool IsRecording;

        public string GetExtension()
        {
            // Matches the MPEG-4/AAC output configured in StartRecording.
            return "m4a";
        }
        public Task<string> StartRecording(string Filename, T_OnRecordStopped _OnRecordStopped)
        {
            if (IsRecording)
                return Task.FromResult("bereits gestartet");

            m_OnRecordStopped = _OnRecordStopped;
            // A recorder left from a failed earlier start is disposed before a new one is made.
            if (capture != null)
                capture.Dispose();

            try
            {
                capture = new MediaRecorder();
                // MediaRecorder requires this order: audio source, then output format, then
                // encoder settings and output file, then Prepare and Start. Changing the order
                // makes it throw an illegal-state error.
                capture.SetAudioSource(AudioSource.Mic);
                capture.SetOutputFormat(OutputFormat.Mpeg4);
                capture.SetAudioEncoder(AudioEncoder.Aac);
                capture.SetAudioChannels(2);
                capture.SetAudioSamplingRate(16000);
                capture.SetOutputFile(Filename);

                capture.Prepare();
                capture.Start();
            }
            catch (System.Exception ex)
            {
                // The exception text is returned instead of thrown, and IsRecording stays false.
                return Task.FromResult(ex.Message);
            }
            IsRecording = true;
            return Task.FromResult("");
        }
        public Task StoppRecording()
        {
            if (IsRecording)
            {
                try
                {
                    // Errors from Stop, such as a recording too short to hold data, are swallowed
                    // so that the state below is always reset.
                    capture.Stop();
                    capture.Release();
                } catch (System.Exception) { }

                IsRecording = false;
                capture = null;
            }

            return Task.FromResult(true);
        }
    }
}
