/*
 * Base for assistants that rename a file or directory item through a single rename step. The
 * constructor fills the step's old and new name with the item's name minus its extension. On
 * finishing, the entered name is turned into the full new name and checked against existing files,
 * then existing directories. Only if neither exists does the subclass's DoOperationCanThrow run;
 * any exception along the way becomes an error result carrying its message.
 */
using ObbeNex.Base;
using ObbeNex.DocView;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using static ObbeNex.AssistentBase.CAssistentMainPage_DirOrFileRenameBase;

namespace ObbeNex.AssistentBase
{
    public abstract class CAssistentMainPage_DirOrFileRenameBase : CAssistentMainPage
    {
        private CAssistentSchritt_Rename m_Umbenennen;
        protected CListViewItemFile m_Item;
        private CDocument m_Doc;

        public CAssistentMainPage_DirOrFileRenameBase(CDocument _Doc, CListViewItemFile _Item, string Title)
        {
            this.m_Item = _Item;
            this.m_Doc = _Doc;
            // The step receives whether the item is a directory, which decides the wording of its
            // labels.
            m_Umbenennen = new CAssistentMainPage_DirOrFileRenameBase.CAssistentSchritt_Rename(this.m_Item.m_IsDirectory, this, Title);
            m_Umbenennen.m_strOldName = CFileHelper.GetFilenameWithoutExtension(this.m_Item.m_Name);
            // New name starts equal to the old one, so the step's CanLeave rejects it until the
            // user changes it.
            m_Umbenennen.m_strNewName = m_Umbenennen.m_strOldName;
            this.m_Schritte.Add(m_Umbenennen);
        }

        protected abstract void DoOperationCanThrow(string NewName);

        protected override CSuccessResult OnDoneAssistent_CanBlock()
        {
            // The item combines the validated step name with the document's project-file
            // extension; both existence checks and the operation use this combined name.
            string NeuerName = this.m_Item.GetNewName(this.m_Umbenennen.m_strNewName, this.m_Doc.GetProjektFilesExtension());
            try
            {
                {
                    Task<bool> Task = this.m_Item.ExistsAsFile(NeuerName);
                    // Waits synchronously on the existence check; this handler is the blocking
                    // completion path, so its result must be known before deciding.
                    Task.Wait();
                    if (Task.Result == true)
                    {
                        // A clash with an existing file stops here before the directory check and
                        // before the operation runs.
                        return CSuccessResult.Fehler("Es existiert bereits eine Datei mit diesem Namen");
                    }
                }

                {
                    Task<bool> Task = this.m_Item.ExistsAsDirectory(NeuerName);
                    Task.Wait();
                    if (Task.Result == true)
                    {
                        return CSuccessResult.Fehler("Es existiert bereits ein Verzeichnis mit diesem Namen");
                    }
                }

                this.DoOperationCanThrow(NeuerName);
            }
            catch (Exception exp)
            {
                // Exceptions from either check or from DoOperationCanThrow are turned into an
                // error result instead of propagating.
                return CSuccessResult.Fehler(exp.Message);
            }

            return CSuccessResult.OK();
        }

        /// <summary>
        /// Rename step showing the old name as a label and the new name in an entry; it validates
        /// the entry before storing it in m_strNewName.
        /// </summary>
        public class CAssistentSchritt_Rename : CAssistentSchritt
        {
            public string m_strOldName { get; set; }
            public string m_strNewName { get; set; }
            protected Entry m_ctrlNewName;
            protected Label m_txtOldName;
            protected Label m_LblOld;
            protected Label m_LblNew;

            private bool m_bIstVerzeichnis;

            public CAssistentSchritt_Rename(bool _bIstVerzeichnis, CAssistentMainPage_DirOrFileRenameBase _Parent, string Title) : base(_Parent, Title)
            {
                this.m_bIstVerzeichnis = _bIstVerzeichnis;
            }

            private string GetDirFileLabelName(string strMain)
            {
                // For example, with m_bIstVerzeichnis true and strMain "alter" this yields "alter
                // Verzeichnisname:".
                return string.Format("{0} {1}name:", strMain, m_bIstVerzeichnis ? "Verzeichnis" : "Datei");
            }

            public override void OnFirstEnterPage()
            {
                base.OnFirstEnterPage();
                this.m_txtOldName = CCommon.CreateTextLabel(this.m_strOldName);
                this.m_ctrlNewName = CCommon.CreateEntry(this.m_strNewName);

                this.m_LblOld = CCommon.CreateLabel(GetDirFileLabelName("alter"));
                this.m_LblNew = CCommon.CreateLabel(GetDirFileLabelName("neuer"));
            }

            public override void AddContent(bool bIsHorizontal, StackLayout Parent)
            {
                Parent.Children.Add(this.m_LblOld);
                Parent.Children.Add(this.m_txtOldName);

                Parent.Children.Add(this.m_LblNew);
                Parent.Children.Add(this.m_ctrlNewName);
            }

            public override System.Threading.Tasks.Task<CSuccessResult> CanLeave()
            {
                string NeuerName = m_ctrlNewName.Text;

                // The name is passed by ref and may be rewritten; on failure the rewritten text is
                // put back into the entry so the user sees it.
                CSuccessResult Erg = CFileHelper.IsCorrectFileName(ref NeuerName);
                if (CSuccessResult.Success(Erg) == false)
                {
                    m_ctrlNewName.Text = NeuerName;
                    return Task.FromResult(Erg);
                }

                // string.Equals is an ordinal, case-sensitive comparison, so a change in case
                // alone counts as a different name.
                if (NeuerName.Equals(m_strOldName))
                {
                    return Task.FromResult(CSuccessResult.Fehler("Bitte geben Sie einen unterschiedlichen Namen ein."));
                }

                // Stored only after both checks pass, so OnDoneAssistent_CanBlock always reads a
                // validated name.
                m_strNewName = NeuerName;

                return base.CanLeave();
            }
        }
    }
}
