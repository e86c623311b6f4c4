/*
 * Wraps a platform sound implementation behind static methods for recording, playback and
 * speech-to-text. Init must be called first to create the single shared instance; until then,
 * every static call returns a not-initialized error or a completed task. Start methods turn a
 * non-empty error string from the implementation into an error result, and instance flags block a
 * second recording or playback while one runs. Recordings go to unique time-stamped files in the
 * app data sound folder, and the file name is kept for pickup after stopping or for deletion on
 * cancel.
 */
using System;
using System.Threading.Tasks;
using ObbeNex.Base;
using Acr.IO;

namespace ObbeNex.SoundRecording
{
    public class CSoundRecording
    {
        /// <summary>
        /// This is the platform implementation; when it is null, every instance method returns
        /// early or reports the not-initialized error.
        /// </summary>
        ISoundRecording m_Impl;
        /// <summary>
        /// Shared instance set by Init; calling Init again replaces it, and the running flags of
        /// the old instance are lost with it.
        /// </summary>
        static CSoundRecording Current = null;
        bool m_bRecordStartet = false;
        bool m_bPlayStartet = false;

        /// <summary>
        /// File of the current or last recording; it is set when a recording starts and cleared by
        /// DeleteCurFilenameIfExists.
        /// </summary>
        public CRelPath m_CurFilename;

        public const string SoundSubDir = "Sounds";

        /// <summary>
        /// Shared error results for a missing instance or implementation, one for sound and one for
        /// speech.
        /// </summary>
        private static ObbeNex.Base.CSuccessResult CSuccessResult_Fehler_NotInitialized = ObbeNex.Base.CSuccessResult.Fehler("Diese Plattform unterstützt keine Tonwiedergabe/nicht initialisiert");
        private static ObbeNex.Base.CSuccessResult CSuccessResult_Fehler_SpeechNotInitialized = ObbeNex.Base.CSuccessResult.Fehler("Diese Plattform unterstützt keine Sprache zu Text/nicht initialisiert");


        CSoundRecording(ISoundRecording _ImplSpecialFeatures)
        {
            m_Impl = _ImplSpecialFeatures;
        }
        public static void Init(ISoundRecording _ImplSpecialFeatures)
        {
            Current = new CSoundRecording(_ImplSpecialFeatures);
        }


        /// <summary>
        /// Returns the first file name in the sound folder that does not exist yet. It tries the
        /// timestamp to the minute plus the extension, then the same with suffix _1, _2 and so on,
        /// so two recordings in one minute get &lt;stamp&gt;.ext and &lt;stamp&gt;_1.ext. The
        /// timestamp is read again on each try, so a minute change during the loop gives the new
        /// timestamp with the current suffix.
        /// </summary>
        private CRelPath GetNextDestName()
        {
            // ist ziemlich unsauber, aber es gibt keine praktische Möglichkeit IO-geschützte Daten anzugeben
            CRelPath RelPath = new CRelPath("", "");

            for(int ip = 0; ; ip++)
            {
                string Filename;
                if (ip == 0)
                    Filename = string.Format("{0:yyyyMMddHHmm}.{1}", DateTime.Now, m_Impl.GetExtension());
                else
                    Filename = string.Format("{0:yyyyMMddHHmm}_{1}.{2}", DateTime.Now, ip, m_Impl.GetExtension());
                RelPath.InitRelPath_AppData(SoundSubDir, Filename);

                if (!Acr.IO.FileSystem.Current.GetFile(RelPath.GetFullname()).Exists)
                    return RelPath;
            }
        }

        /// <summary>
        /// Returns the same fixed path in the sound folder for a given extension, so every playback
        /// with that extension shares one temporary file.
        /// </summary>
        public static string GetTempFileForPlayback(string Extension)
        {
            CRelPath RelPath = new CRelPath("", "");
            RelPath.InitRelPath_AppData(SoundSubDir, "MFTempPlayback." + Extension);
            return RelPath.GetFullname();
        }


        /// <summary>
        /// wenn Fehler auftritt, muss das bereits aufgenommene File geläuscht werden
        /// </summary>
        private async Task<ObbeNex.Base.CSuccessResult> StartRecording_Impl(T_OnRecordStopped _OnRecordStopped)
        {
            if (m_Impl == null)
                return CSuccessResult_Fehler_NotInitialized;

            // Only one recording may run at a time; the flag is set below only after the
            // implementation reported success.
            if (m_bRecordStartet)
                return ObbeNex.Base.CSuccessResult.Fehler("Es läuft bereits eine Tonaufnahme");

            // The name is chosen and stored before starting, so a failed start can delete whatever
            // the implementation already wrote.
            m_CurFilename = GetNextDestName();
            string Ret = await m_Impl.StartRecording(m_CurFilename.GetFullname(), _OnRecordStopped);
            // A null or empty string means success; any other text is the error message.
            if(!string.IsNullOrEmpty(Ret))
            {
                DeleteCurFilenameIfExists();
                return ObbeNex.Base.CSuccessResult.Fehler(Ret);
            }

            m_bRecordStartet = true;
            return CSuccessResult.OK(null);
        }
        private async Task StoppRecording_Impl()
        {
            if (m_Impl == null)
                return;
            if (!m_bRecordStartet)
                return;

            // The flag is cleared only after the implementation has stopped, so a new start during
            // stopping is still rejected.
            await m_Impl.StoppRecording();
            m_bRecordStartet = false;
        }


        /// <summary>
        /// Delete errors are ignored, and the stored name is cleared either way, so GetCurFilename
        /// returns null afterwards.
        /// </summary>
        private void DeleteCurFilenameIfExists()
        {
            if (m_CurFilename != null)
            {
                Acr.IO.IFile FileToDelete = Acr.IO.FileSystem.Current.GetFile(m_CurFilename.GetFullname());
                try
                {
                    FileToDelete.DeleteIfExists();
                }
                catch (Exception)
                {
                }

                m_CurFilename = null;
            }
        }
        /// <summary>
        /// Stops through the static entry point, then removes the recorded file and clears the
        /// current name.
        /// </summary>
        private async Task CancelRecording_Impl()
        {
            await StoppRecording();
            DeleteCurFilenameIfExists();
        }

        private async Task<ObbeNex.Base.CSuccessResult> StartPlay_Impl(string Filename, T_OnPlayStopped _OnPlayStopped)
        {
            if (m_Impl == null)
                return CSuccessResult_Fehler_NotInitialized;
            // Playback is refused while the flag is set; the flag is set only after the
            // implementation started successfully.
            if (m_bPlayStartet)
                return ObbeNex.Base.CSuccessResult.Fehler("Es läuft bereits eine Tonwiedergabe");


            string Ret = await m_Impl.StartPlay(Filename, _OnPlayStopped);
            if (!string.IsNullOrEmpty(Ret))
            {
                return ObbeNex.Base.CSuccessResult.Fehler(Ret);
            }

            m_bPlayStartet = true;
            return CSuccessResult.OK(null);
        }

        private async Task StoppPlay_Impl()
        {
            if (m_Impl == null)
                return;
            if (!m_bPlayStartet)
                return;

            await m_Impl.StoppPlay();
            m_bPlayStartet = false;
        }

        private async Task<ObbeNex.Base.CSuccessResult> StartSpeechToText_Impl(T_OnVoiceToText _OnVoiceToText)
        {
            if (m_Impl == null)
                return CSuccessResult_Fehler_SpeechNotInitialized;

            // The speech permission is requested before each start; a non-empty string is the
            // refusal or error text and ends the start here.
            string Ret = await PlattformSpecific.PermissionHelper.CPermissionHelper.RequestPermissions(new Xamarin.Essentials.Permissions.BasePlatformPermission[] { new Xamarin.Essentials.Permissions.Speech() });
            if (!string.IsNullOrEmpty(Ret))
                return ObbeNex.Base.CSuccessResult.Fehler(Ret);

            Ret = await m_Impl.StartSpeechToText(_OnVoiceToText);
            if (!string.IsNullOrEmpty(Ret))
            {
                return ObbeNex.Base.CSuccessResult.Fehler(Ret);
            }

            return CSuccessResult.OK(null);
        }
        public async Task StoppSpeechToText_Impl()
        {
            if (m_Impl == null)
                return;

            await m_Impl.StoppSpeechToText();
        }
        /// <summary>
        /// Reports whether the platform lets the app stop speech input itself; PageDoSpeechToText
        /// shows its stop button only then.
        /// </summary>
        private bool SupportSpeechStartStop_Impl()
        {
            if (m_Impl == null)
                return false;

            return m_Impl.SupportSpeechStartStop();
        }
        /// <summary>
        /// Cancelling uses the same implementation call as stopping.
        /// </summary>
        private async Task CancelSpeechToText_Impl()
        {
            if (m_Impl == null)
                return;

            await m_Impl.StoppSpeechToText();
        }


        /// <summary>
        /// Only the three listed extensions pass, each checked with CCompare.CompareNoCase, where
        /// zero means a match.
        /// </summary>
        public static bool SupportExtension(string extension)
        {
            if (ObbeNex.Base.CCompare.CompareNoCase(extension, "mp3") == 0)
                return true;
            if (ObbeNex.Base.CCompare.CompareNoCase(extension, "3gp") == 0)
                return true;
            if (ObbeNex.Base.CCompare.CompareNoCase(extension, "m4a") == 0)
                return true;


            return false;
        }

        /// <summary>
        /// Startet die Wiedergabe einer Datei
        /// Event wird nach Abschluss der Wiedergabe ausgelöst
        /// </summary>
        public static Task<ObbeNex.Base.CSuccessResult> StartPlay(string Filename, T_OnPlayStopped _OnPlayStopped)
        {
            if (Current == null)
                return Task.FromResult(CSuccessResult_Fehler_NotInitialized);

            return Current.StartPlay_Impl(Filename, _OnPlayStopped);
        }

        /// <summary>
        /// Startet die Tonaufnahme und speichert sie in m_CurFilename
        ///   event wird nach Abschluss aufgerufen
        /// </summary>
        public static Task<ObbeNex.Base.CSuccessResult> StartRecording(T_OnRecordStopped _OnRecordStopped)
        {
            if (Current == null)
                return Task.FromResult(CSuccessResult_Fehler_NotInitialized);

            return Current.StartRecording_Impl(_OnRecordStopped);
        }

        public static Task StoppRecording()
        {
            // Without an instance nothing can be running, so a completed task is returned instead
            // of an error.
            if (Current == null)
                return Task.FromResult(true);   //kein aktuell nichts

            return Current.StoppRecording_Impl();
        }

        public static Task StoppPlay()
        {
            if (Current == null)
                return Task.FromResult(true);   //kein aktuell nichts

            return Current.StoppPlay_Impl();
        }

        public static Task CancelRecording()
        {
            if (Current == null)
                return Task.FromResult(true);   //kein aktuell nichts

            return Current.CancelRecording_Impl();
        }

        /// <summary>
        /// Read after StoppRecording to get the finished file; it is null after a cancel, after a
        /// failed start, or without an instance.
        /// </summary>
        public static CRelPath GetCurFilename()
        {
            if (Current == null)
                return null;

            return Current.m_CurFilename;
        }


        public static bool SupportSpeechStartStop()
        {
            if (Current == null)
                return false;

            return Current.SupportSpeechStartStop_Impl();
        }
        public static Task StoppSpeechToText()
        {
            if (Current == null)
                return Task.FromResult(true);   //kein aktuell nichts

            return Current.StoppSpeechToText_Impl();
        }
        public static Task CancelSpeechToText()
        {
            if (Current == null)
                return Task.FromResult(true);   //kein aktuell nichts

            return Current.CancelSpeechToText_Impl();
        }
        public static Task<ObbeNex.Base.CSuccessResult> StartSpeechToText(T_OnVoiceToText _OnVoiceToText)
        {
            if (Current == null)
                return Task.FromResult(CSuccessResult_Fehler_SpeechNotInitialized);

            return Current.StartSpeechToText_Impl(_OnVoiceToText);
        }


        /// <summary>
        /// Entry point for voice input. It asks for the microphone permission and shows a toast and
        /// stops if that fails. It then lets the user choose between speech-to-text and a sound
        /// file recording, and the chosen command opens the matching page on the parent's main
        /// page. As async void, it cannot be awaited by callers.
        /// </summary>
        public static async void OnSoundAction(ISoundAction Parent)
        {
            {
                string Ret = await PlattformSpecific.PermissionHelper.CPermissionHelper.RequestPermissions(new Xamarin.Essentials.Permissions.BasePlatformPermission[] { new Xamarin.Essentials.Permissions.Microphone() });
                if (!string.IsNullOrEmpty(Ret))
                {
                    PlattformSpecific.NotificationImpl.CNotificator.DoShowToast(Ret);
                    return;
                }
            }


            // A null result from SelectAction opens no page.
            CAction Action = await CAction.SelectAction(new System.Collections.Generic.List<CAction>() {
                                new CAction(   new Xamarin.Forms.Command(() => Parent.GetMainParent().StartNewPage(new PageDoSpeechToText(Parent) , true)   )    , "Sprache zu Text"),
                                new CAction(   new Xamarin.Forms.Command(() => Parent.GetMainParent().StartNewPage(new PageDoRecording(Parent) , true)      )    , "als Sound-Datei")
            },
                                                                                Parent.GetMainParent(), "Spracheingabe");


            if (Action != null)
                Action.DoAction(null);   //damit die Zeile wirklich ausgewählt wird
        }
    }
}
