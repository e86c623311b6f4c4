/*
 * Page for speech-to-text input. Loading starts recognition once, and recognized text is shown
 * live in a preview label. The final text is passed to the parent before the page closes. Whether
 * stop and cancel buttons appear depends on platform stop support and on whether the start
 * succeeded.
 */
using Xamarin.Forms;

namespace ObbeNex.SoundRecording
{
    class PageDoSpeechToText : ObbeNex.Pages.PageWithStartButtons
    {
        ObbeNex.Base.CSuccessResult m_GestartetResult;
        ISoundAction m_Parent;

        /// <summary>
        /// Last non-empty recognized text; an update with empty text does not clear it.
        /// </summary>
        string CurrentText;
        Label m_Vorschau;

        /// <summary>
        /// Set on the first final callback, so the text is added and the page closed only once,
        /// even if both the stop button and the platform report an end.
        /// </summary>
        bool bFinalNotified;

        public PageDoSpeechToText(ISoundAction _Parent)
        {
            m_Parent = _Parent;
        }

        protected override void AddStartViews()
        {
            bool bSupportStartStop = CSoundRecording.SupportSpeechStartStop();


            if (ObbeNex.Base.CSuccessResult.Success(m_GestartetResult))
            {
                AddStartTextNormal("Bitte sprechen Sie jetzt");
                if(bSupportStartStop)   //dann gibt es automatisch eine Ende, das macht das OS
                    AddStartButton("Stopp", OnStopp);
                m_Vorschau = AddStartTextNormal("");
            }
            else
            {
                AddStartTextNormal(ObbeNex.Base.CSuccessResult.GetFehlermeldung(m_GestartetResult));
            }

            // After a successful start without stop support no button is shown, so only the final
            // callback closes the page; after a failed start, cancel is the only way out.
            if (bSupportStartStop || (!ObbeNex.Base.CSuccessResult.Success(m_GestartetResult)))
                AddStartButton("Abbrechen", OnCancel);
        }

        private async void OnStopp()
        {
            await CSoundRecording.StoppSpeechToText();
            // Forces a final callback with empty text, which keeps CurrentText and commits the
            // last recognized result.
            OnVoiceToText("", true);
        }

        private async void OnCancel()
        {
            await CSoundRecording.CancelSpeechToText();
            await OnPageSchliessen();
        }

        private async void OnVoiceToText(string NewText, bool isFinal)
        {
            if (!string.IsNullOrEmpty(NewText))
            {
                CurrentText = NewText;
                if (m_Vorschau != null)
                    m_Vorschau.Text = CurrentText;
            }

            if (isFinal)
            {
                if (bFinalNotified)
                    return;
                bFinalNotified = true;

                if (!string.IsNullOrEmpty(CurrentText))
                    m_Parent.AddText(CurrentText);
                await OnPageSchliessen();
            }
        }


        protected override void LadeDaten_CanBlock()
        {
            if (m_GestartetResult == null)
            {
                try
                {
                    var task = CSoundRecording.StartSpeechToText(OnVoiceToText);
                    task.Wait();
                    m_GestartetResult = task.Result;
                }
                catch (System.Exception)
                {
                    m_GestartetResult = ObbeNex.Base.CSuccessResult.Fehler("Aktion kann nicht gestartet werden.");
                }
            }
        }

    }
}
