using System.Threading.Tasks;
using ObbeNex.Base;

namespace ObbeNex.Pages
{
    /// <summary>
    /// OK- und Abbrechen-Button in der oberen Werkzeugleiste einer Seite. OK führt die
    /// Übernahme-Funktion aus und schließt die Seite nur bei Erfolg. Abbrechen (auch die
    /// Zurück-Taste) fragt nach, wenn etwas geändert wurde, bevor die Änderungen verworfen werden.
    /// </summary>
    public class PageOkCancelHelper
    {
        public delegate Task<CSuccessResult> T_OnUpdateDataFct();

        protected PageBaseWithProgress m_Page;
        private T_OnUpdateDataFct m_OnUpdateDataFct;
        private bool m_bModified = false;
        private bool m_bUebernommen = false;
        protected CShortcutImage m_BtnOk;
        protected CShortcutImage m_BtnCancel;

        public PageOkCancelHelper(PageBaseWithProgress _Page, T_OnUpdateDataFct _OnUpdateDataFct)
        {
            m_Page = _Page;
            m_OnUpdateDataFct = _OnUpdateDataFct;

            m_BtnCancel = CCommon.CreateShortcutImage(CCommon.m_strCancelIcon, OnCancel);
            m_BtnOk = CCommon.CreateShortcutImage(CCommon.m_strFertigIcon, OnOk);
            m_Page.m_ToolbarOben.AddShortcut(m_BtnCancel);
            m_Page.m_ToolbarOben.AddAsFirstRightShortcut(m_BtnOk);

            // Every close of the page (cancel button, back button) passes this check.
            m_Page.CanClosePageHandler.Add(CanClosePage);
        }

        public void SetModified(bool bModified = true)
        {
            m_bModified = bModified;
        }

        /// <summary>
        /// Runs after the user agreed to discard the changes, before the page closes.
        /// </summary>
        protected virtual void OnCancelAfterModified()
        {
        }

        private async Task<bool> CanClosePage()
        {
            if (m_bUebernommen || !m_bModified)
                return true;

            bool bVerwerfen = await m_Page.DisplayAlert("Abbrechen", "Die Änderungen wurden noch nicht übernommen. Sollen sie verworfen werden?", "Ja", "Nein");
            if (bVerwerfen)
            {
                OnCancelAfterModified();
                m_bModified = false;
            }
            return bVerwerfen;
        }

        private async void OnCancel()
        {
            await m_Page.OnPageSchliessen();
        }

        private async void OnOk()
        {
            CSuccessResult Result = (m_OnUpdateDataFct == null) ? CSuccessResult.OK() : await m_OnUpdateDataFct();
            if (!CSuccessResult.Success(Result))
            {
                // An empty message means the callback has already informed the user.
                if (Result == null || !string.IsNullOrEmpty(Result.Fehlermeldung))
                    await CSuccessResult.ShowFehlermeldung(Result, m_Page);
                return;
            }
            CSuccessResult.ShowSuccessToast(Result);
            m_bUebernommen = true;
            await m_Page.OnPageSchliessen();
        }
    }
}
