// Stand-in for Mono.Android's Android.Media (MediaRecorder, MediaPlayer and their enums) and Android.Speech
// (RecognizerIntent). The recorder writes a real file for the time recorded on the host's clock: a WAV header
// (8-bit PCM, the channels and sampling rate set) and silence; the player reads that header for its duration
// and reports Completion on the main thread when the duration has passed.
using System;
using System.IO;
using System.Text;
using Xamarin.Forms.Platform.Android;

namespace Android.Media
{
    public enum AudioSource { Mic = 1 }
    public enum OutputFormat { Mpeg4 = 2 }
    public enum AudioEncoder { Aac = 3 }

    public class MediaRecorder : Java.Lang.Object
    {
        enum T_State { Initial, SourceSet, FormatSet, Prepared, Recording, Released }
        T_State m_State = T_State.Initial;
        int m_Channels = 1, m_SamplingRate = 8000;
        string m_File;
        TimeSpan m_Start;

        void Check(string call, params T_State[] allowed)
        {
            if (Array.IndexOf(allowed, m_State) < 0)
                throw new InvalidOperationException(call + " called in an invalid state: " + m_State);
        }

        public void SetAudioSource(AudioSource audioSource) { Check("setAudioSource", T_State.Initial, T_State.SourceSet); m_State = T_State.SourceSet; }
        public void SetOutputFormat(OutputFormat outputFormat) { Check("setOutputFormat", T_State.SourceSet); m_State = T_State.FormatSet; }
        /// <summary>
        /// The encoder is only checked for state and is otherwise ignored; the output is always
        /// WAV, not the AAC in MPEG-4 that Android writes.
        /// </summary>
        public void SetAudioEncoder(AudioEncoder audioEncoder) => Check("setAudioEncoder", T_State.FormatSet);
        /// <summary>
        /// The channel count and sampling rate are accepted in any state, even while recording, and
        /// are read only at Stop; Android requires them before prepare.
        /// </summary>
        public void SetAudioChannels(int numChannels)
        {
            if (numChannels <= 0) throw new ArgumentException("Number of channels is not positive");
            m_Channels = numChannels;
        }
        public void SetAudioSamplingRate(int samplingRate)
        {
            if (samplingRate <= 0) throw new ArgumentException("Audio sampling rate is not positive");
            m_SamplingRate = samplingRate;
        }
        public void SetOutputFile(string path) { Check("setOutputFile", T_State.FormatSet); m_File = path; }

        /// <summary>Opens (creates) the output file.</summary>
        public void Prepare()
        {
            Check("prepare", T_State.FormatSet);
            if (m_File == null)
                throw new InvalidOperationException("No output file specified");
            File.WriteAllBytes(m_File, Array.Empty<byte>());
            m_State = T_State.Prepared;
        }

        public void Start()
        {
            Check("start", T_State.Prepared);
            m_Start = AndroidHostRuntime.Looper.Now;
            m_State = T_State.Recording;
        }

        /// <summary>Ends the recording and writes the file: WAV header plus silence for the time recorded.</summary>
        public void Stop()
        {
            Check("stop", T_State.Recording);
            m_State = T_State.Initial;
            // Android throws from stop when no audio arrived; here a stop right after Start writes
            // a header with an empty data chunk.
            double seconds = (AndroidHostRuntime.Looper.Now - m_Start).TotalSeconds;
            int byteRate = m_SamplingRate * m_Channels;
            int dataSize = (int)(seconds * byteRate) / m_Channels * m_Channels;
            using (var w = new BinaryWriter(File.Create(m_File)))
            {
                w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + dataSize); w.Write(Encoding.ASCII.GetBytes("WAVE"));
                w.Write(Encoding.ASCII.GetBytes("fmt ")); w.Write(16); w.Write((short)1); w.Write((short)m_Channels);
                w.Write(m_SamplingRate); w.Write(byteRate); w.Write((short)m_Channels); w.Write((short)8);
                w.Write(Encoding.ASCII.GetBytes("data")); w.Write(dataSize);
                var silence = new byte[Math.Min(dataSize, 65536)];
                Array.Fill(silence, (byte)0x80);
                for (int rest = dataSize; rest > 0; rest -= silence.Length)
                    w.Write(silence, 0, Math.Min(rest, silence.Length));
            }
        }

        public void Release() => m_State = T_State.Released;
    }

    public class MediaPlayer : Java.Lang.Object
    {
        enum T_State { Idle, Initialized, Prepared, Started, Stopped, Completed, Released }
        T_State m_State = T_State.Idle;
        string m_Path;
        int m_Generation;

        public event EventHandler Completion;

        public int Duration { get; private set; }

        void Check(string call, params T_State[] allowed)
        {
            if (Array.IndexOf(allowed, m_State) < 0)
                throw new InvalidOperationException(call + " called in state " + m_State);
        }

        public void SetDataSource(string path)
        {
            Check("setDataSource", T_State.Idle);
            if (!File.Exists(path))
                throw new FileNotFoundException(path + ": open failed: ENOENT (No such file or directory)", path);
            m_Path = path;
            m_State = T_State.Initialized;
        }

        /// <summary>Reads the WAV header: duration = data size / byte rate.</summary>
        public void Prepare()
        {
            // Only WAV files with a data chunk after their fmt chunk are understood; Android's
            // player also decodes formats such as MP4.
            Check("prepare", T_State.Initialized, T_State.Stopped);
            using (var r = new BinaryReader(File.OpenRead(m_Path)))
            {
                if (r.BaseStream.Length < 12 || Encoding.ASCII.GetString(r.ReadBytes(4)) != "RIFF" || r.ReadInt32() < 0 || Encoding.ASCII.GetString(r.ReadBytes(4)) != "WAVE")
                    throw new IOException("Prepare failed.: status=0x1");
                int byteRate = 0;
                while (r.BaseStream.Position + 8 <= r.BaseStream.Length)
                {
                    string id = Encoding.ASCII.GetString(r.ReadBytes(4));
                    int size = r.ReadInt32();
                    long next = r.BaseStream.Position + size;
                    if (id == "fmt ") { r.ReadBytes(8); byteRate = r.ReadInt32(); }
                    else if (id == "data" && byteRate > 0)
                    {
                        Duration = (int)(size * 1000L / byteRate);
                        m_State = T_State.Prepared;
                        return;
                    }
                    r.BaseStream.Seek(next, SeekOrigin.Begin);
                }
                throw new IOException("Prepare failed.: status=0x1");
            }
        }

        /// <summary>Plays from the start; Completion comes on the main thread when the duration has passed.</summary>
        public void Start()
        {
            // Unlike Android, calling Start while already playing throws instead of continuing
            // playback.
            Check("start", T_State.Prepared, T_State.Completed);
            m_State = T_State.Started;
            int generation = ++m_Generation;
            AndroidHostRuntime.Looper.PostDelayed(() =>
            {
                if (generation != m_Generation || m_State != T_State.Started)
                    return;
                m_State = T_State.Completed;
                Completion?.Invoke(this, EventArgs.Empty);
            }, TimeSpan.FromMilliseconds(Duration));
        }

        public void Stop()
        {
            Check("stop", T_State.Prepared, T_State.Started, T_State.Stopped, T_State.Completed);
            m_Generation++;
            m_State = T_State.Stopped;
        }

        public void Release() { m_Generation++; m_State = T_State.Released; }
    }
}

namespace Android.Speech
{
    public static class RecognizerIntent
    {
        public const string ActionRecognizeSpeech = "android.speech.action.RECOGNIZE_SPEECH";
        public const string ExtraPrompt = "android.speech.extra.PROMPT";
        public const string ExtraLanguageModel = "android.speech.extra.LANGUAGE_MODEL";
        public const string ExtraMaxResults = "android.speech.extra.MAX_RESULTS";
        public const string ExtraResults = "android.speech.extra.RESULTS";
        public const string LanguageModelFreeForm = "free_form";
    }
}
