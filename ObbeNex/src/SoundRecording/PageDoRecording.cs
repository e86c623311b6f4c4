/*
 * Records sound into a file while the page is open. Loading starts the recording once. The page
 * then shows either a prompt with a stop button or the start error, always with a cancel button.
 * Stopping hands the recorded file to the parent and closes the page; cancelling deletes the file
 * and closes it.
 */
using System;

using Xamarin.Forms;



namespace ObbeNex.SoundRecording
{
    public class PageDoRecording : ObbeNex.Pages.PageWithStartButtons
    {
        ISoundAction m_Parent;
        ObbeNex.Base.CSuccessResult m_StartRecordingResult;


        public PageDoRecording(ISoundAction _Parent)  
        {
            m_Parent = _Parent;
        }

        protected override void AddStartViews()
        {
            if (ObbeNex.Base.CSuccessResult.Success(m_StartRecordingResult))
            {
                AddStartTextNormal("Bitte sprechen Sie jetzt");
                AddStartButton("Stopp", OnStopp);
            }
            else
            {
                AddStartTextNormal(ObbeNex.Base.CSuccessResult.GetFehlermeldung(m_StartRecordingResult));
            }
            AddStartButton("Abbrechen", OnCancel);
        }

        /// <summary>
        /// Serves both as the stop button handler and as the callback passed to StartRecording for
        /// when recording ends, so the file is handed over either way.
        /// </summary>
        private async void OnStopp()
        {
            await CSoundRecording.StoppRecording();


            ObbeNex.Base.CRelPath CurFilename = CSoundRecording.GetCurFilename();

            if (CurFilename != null)
                m_Parent.AddSoundFromFile(CurFilename);

            await OnPageSchliessen();
        }

        private async void OnCancel()
        {
            await CSoundRecording.CancelRecording();
            await OnPageSchliessen();
        }

        protected override void LadeDaten_CanBlock()
        {
            // The null check starts the recording only on the first load; exceptions during the
            // start become a generic error result that AddStartViews shows.
            if(m_StartRecordingResult == null)
            {
                try
                {
                    var task = CSoundRecording.StartRecording(OnStopp);
                    task.Wait();
                    m_StartRecordingResult = task.Result;
                }
                catch (Exception)
                {
                    m_StartRecordingResult = ObbeNex.Base.CSuccessResult.Fehler("Aktion kann nicht gestartet werden.");
                }
            }
        }
    }
}
