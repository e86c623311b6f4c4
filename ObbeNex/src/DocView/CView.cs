/*
 * Base page for showing and editing a document. It holds the CDocument, uses its filename as title
 * and subtitle, and ties the document's modified flag to the toolbar, the menus and closing. A
 * file named in FileNameToOpen is opened synchronously in LadeDaten_CanBlock, and the result is
 * kept in m_OpenSuccessResult. When that open failed, OnAfterAppearing shows the error and closes
 * the page. Saving goes through OnFileSave, which both the save shortcut and CanClosePage use. A
 * refresh reopens the current document and closes the page if the reopen fails.
 */
using System;

using Xamarin.Forms;
using ObbeNex.Base;
using System.Threading.Tasks;
using ObbeNex.Pages;
using ObbeNex.DocView;
using Acr.IO;

namespace ObbeNex.DocView
{
    public class CView : CContentView
    {
        protected CDocument m_Doc;
        public string FileNameToOpen;
        protected CSuccessResult m_OpenSuccessResult;

        public CView(CDocument _Doc)
        {
            m_Doc = _Doc;
            // A null document is replaced by a CEmptyDocument, so members can call m_Doc without
            // null checks.
            if (m_Doc == null)
            {
                m_Doc = new CEmptyDocument();
            }
            Title = m_Doc.m_Filename;
            if (m_Doc.SupportEmailProjektData())
            {
                m_ToolbarOben.m_bHasMenuOption = true;
            }
        }

        /// <summary>
        /// Shows progress, saves, reports a failure, then redraws with ShowData in either case;
        /// callers such as CanClosePage decide on the returned result.
        /// </summary>
        protected async Task<CSuccessResult> OnFileSave()
        {
            ShowProgress();
            CSuccessResult Result = await m_Doc.OnSaveDocument();
            if (!CSuccessResult.Success(Result))
            {
                await CSuccessResult.ShowFehlermeldung(Result, this);
            }
            ShowData();
            return Result;
        }

        protected override void AddMenueEintraege()
        {
            if (m_Doc.SupportEmailProjektData())
            {
                // SendEmailProjektData is not awaited here, so ShowData runs as soon as that call
                // reaches its first await, not after sending ends.
                AddMenuButton("Mail an CALRIRO-Programme", () =>
                {
                    SendEmailProjektData();
                    ShowData();
                }, false);
            }
        }
        /// <summary>
        /// The cancel entry only appears while there are unsaved changes.
        /// </summary>
        protected override void AddMenueEintraege_Ende()
        {
            if (m_Doc.IsModified())
            {
                AddMenuButton("Abbrechen", OnAbbrechenWithoutSave, false);
            }
        }

        protected override void AddShortcutMenueEintraege()
        {
            base.AddShortcutMenueEintraege();
            if (m_Doc.IsModified())
            {
                // The save shortcut likewise only appears while the document is modified.
                AddShortcutImageButton("speichern.png", async () => {
                    await OnFileSave();
                });
            }
        }

        /// <summary>
        /// async void: callers cannot await it, and its exceptions are not returned to them.
        /// </summary>
        private async void OnAbbrechenWithoutSave()
        {
            if (m_Doc.IsModified())
            {
                if (!await DisplayAlert("Achtung", "Dokument wurde noch nicht gesichert.\nWirklich ohne Speichern abbrechen?", "Ja", "Nein"))
                    return;
                // Clearing the flag first makes CanClosePage return true without saving the
                // changes.
                m_Doc.SetModified(false);
            }
            OnPageSchliessen();
        }

        /// <summary>
        /// With unsaved changes the message is emptied and true is returned, so pending changes do
        /// not block termination here.
        /// </summary>
        public override bool CanTerminatedPageSafely(out string Meldung)
        {
            if (!base.CanTerminatedPageSafely(out Meldung))
            {
                return false;
            }
            if (m_Doc.IsModified())
            {
                Meldung = "";
            }
            return true;
        }

        public override void OnStopApplicationNow()
        {
            base.OnStopApplicationNow();
        }

        /// <summary>
        /// An unmodified document closes at once; a modified one is saved first, and the page
        /// closes only if the save succeeded.
        /// </summary>
        protected override async Task<bool> CanClosePage()
        {
            if (!m_Doc.IsModified())
                return true;
            CSuccessResult SaveResult = await OnFileSave();
            return CSuccessResult.Success(SaveResult);
        }

        protected virtual String GetEmailBody()
        {
            return "";
        }
        /// <summary>
        /// Returns an error message or null. The attachment is the file at GetFilePathName, so
        /// unsaved changes must be saved before sending.
        /// </summary>
        protected virtual string CheckEMailVersand()
        {
            if (m_Doc.IsModified())
                return "Bitte speichern Sie zuerst das Dokument.";
            return null;
        }
        protected virtual void OnMailGestartetSuccess()
        {
        }
        protected virtual async Task SendEmailProjektData()
        {
            string Fehler = CheckEMailVersand();
            if (!string.IsNullOrEmpty(Fehler))
            {
                // The alert is not awaited; the method returns right away.
                DisplayAlert("Achtung", Fehler, "Ok");
                return;
            }
            CEmail Email = new CEmail
            {
                m_Body = GetEmailBody(),
                m_Subject = m_Doc.m_Filename,
                m_Attachment = m_Doc.GetFilePathName()
            };
            // OnMailGestartetSuccess runs only when Sende reports true.
            if (await Email.Sende(this))
                OnMailGestartetSuccess();
        }

        protected override void LadeDaten_CanBlock()
        {
            if (FileNameToOpen != null)
            {
                try
                {
                    // Blocks this thread until the open completes. Nothing is displayed here; the
                    // result is shown later by OnAfterAppearing.
                    var Task = m_Doc.OnOpenDocument(FileNameToOpen);
                    Task.Wait();
                    m_OpenSuccessResult = Task.Result;
                }
                catch (Exception ex)
                {
                    // On an exception, base.LadeDaten_CanBlock is skipped and the failure is left
                    // for OnAfterAppearing.
                    m_OpenSuccessResult = CSuccessResult.Fehler(ex.Message);
                    return;
                }
            }
            base.LadeDaten_CanBlock();
        }

        protected override async Task OnAfterAppearing()
        {
            // A null result means no file was opened through FileNameToOpen, which is not an
            // error.
            if (m_OpenSuccessResult != null && !CSuccessResult.Success(m_OpenSuccessResult))
            {
                await CSuccessResult.ShowFehlermeldung(m_OpenSuccessResult, this);
                await CloseNow();
            }
            await base.OnAfterAppearing();
        }
        public override string GetPageSubTitle()
        {
            return CFileHelper.GetFilenameWithoutExtension(m_Doc.m_Filename);
        }
        protected virtual IFile GetCurrentFileObject()
        {
            return m_Doc.GetFile(m_Doc.m_Filename);
        }
        protected virtual Task<CSuccessResult> ReopenCurrentDocument()
        {
            return m_Doc.OnOpenDocument(m_Doc.m_Filename);
        }

        /// <summary>
        /// Reloads the document after the base refresh, updates the warning button either way, and
        /// closes the page when the reopen fails.
        /// </summary>
        public override async Task DoAktualisierungDirect(bool bResetAll, bool bIgnoreMeteredOderAusgeschaltet)
        {
            await base.DoAktualisierungDirect(bResetAll, bIgnoreMeteredOderAusgeschaltet);
            CSuccessResult Result = await ReopenCurrentDocument();
            UpdateBtnWarnung();
            if (!CSuccessResult.Success(Result))
            {
                await CloseNow();
            }
        }
        protected virtual string GetAktualisierungDirectZusatzTitle()
        {
            return "Aktualisiere Daten am Server";
        }

        public bool m_bDoAktualisierungInOnAppAppearing = false;
        protected void AnwendenDoAktualisierungInOnAppAppearing(long WarteZeitInMilliSeconds)
        {
            // The flag is cleared before the timer is set, so each request schedules one refresh.
            // Returning false stops the timer after one run, and the refresh is started without
            // being awaited.
            if (m_bDoAktualisierungInOnAppAppearing)
            {
                m_bDoAktualisierungInOnAppAppearing = false;
                Device.StartTimer(TimeSpan.FromMilliseconds(WarteZeitInMilliSeconds), () => {
                    DoAktualisierungDirect(false, false);
                    return false;
                });
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Any pending refresh starts 250 ms after the page appears.
            AnwendenDoAktualisierungInOnAppAppearing(250);
        }
        protected string GetDatenstandLastWriteTime()
        {
            // Returns null when there is no document.
            if (m_Doc == null)
                return null;
            return m_Doc.GetDatenstandLastWriteTime();
        }
    }
}
