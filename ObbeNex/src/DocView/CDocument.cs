/*
 * Base for the app's documents, which are stored as files in a project subfolder of the app data
 * directory. Loading and saving go through the XmlLoadAndSave hooks, and both run while holding a
 * CLockFile on the file name. Saving writes to a temp file in the same folder. DoneSaveTo then
 * deletes any existing target, matched by name regardless of case, moves the temp file into place
 * and clears the modified flag. Subclasses supply the title, folder, extension, view and
 * new-document assistant.
 */
using System;
using System.IO;

using Xamarin.Forms;

using ObbeNex.Controls;
using ObbeNex.Base;
using ObbeNex.Pages;
using ObbeNex.AssistentBase;

using Acr.IO;
using System.Threading.Tasks;

namespace ObbeNex.DocView
{
	public abstract class CDocument : XmlLoadAndSave
	{
		bool m_bIsModified = false;

    public abstract string GetProjektTitle();
    public abstract string GetProjektFilesBasePath();
    public abstract string GetProjektFilesExtension();
    public abstract CView CreateView();

    public CDocument() : base("DOC")
		{
		}

		protected abstract CAssistentMainPage_NewDocument CreateNewDocumentAssistent();
		public async Task<CSuccessResult> StarteNewDocumentAssistent(PageBaseWithProgress Parent)
		{
			CAssistentMainPage_NewDocument Assistent = CreateNewDocumentAssistent();
			if (Assistent == null)
			{
				// A subclass that returns no assistant gets this error instead of a new page.
				return CSuccessResult.Fehler("\"Neu\" wird nicht unterstützt.");
			}
			else
			{
        await Parent.StartNewPage(Assistent, true);
        return CSuccessResult.OK();
			}
		}

		public IDirectory GetDocumentFolder()
		{
			// Every file lookup, open and existence check of the document resolves names inside
			// this folder.
			return CFileSystem.CreateSubdirectory(FileSystem.Current.AppData, GetProjektFilesBasePath());
		}
		public override IFile GetFile(string Filename)
		{
			return GetDocumentFolder().GetFile(Filename);
		}

		public IFile GetFileWennEindeutigGrossKleinschreibung(string Filename)
		{
			return CFileHelper.GetFileWennEindeutigGrossKleinschreibung(GetDocumentFolder(), Filename);
		}


		/// <summary>
		/// Uses the base class's current m_Filename, so a file name must already be set.
		/// </summary>
		public string GetFilePathName() // Für Laden
		{
			return GetFile(m_Filename).FullName;
		}
		public override Stream OpenStreamForRead(string _Filename)
		{
			return GetFile(_Filename).OpenRead();
		}

		public virtual bool FileExists(string _Filename)
		{
			return GetDocumentFolder().FileExists(_Filename);
		}

    protected IFile GetTmpFileItemForWrite()
		{
			IDirectory folder = GetDocumentFolder();
			string strTmpFile = CTempFileHelper.CreateTempFile(folder);
			return folder.CreateFile(strTmpFile);
		}

    protected override Stream OpenTmpStreamForWrite(string _Filename, out Acr.IO.IFile TmpFile)
    {
			TmpFile = GetTmpFileItemForWrite();
			return TmpFile.OpenWrite();
		}
		protected override void DoneSaveTo(string _Filename, IFile TmpFile)
		{
			// The existing file is looked up regardless of case before the destination name is
			// built. This way a file whose name differs only in case is deleted rather than left
			// beside the saved one.
			IFile existingDataFile = CFileHelper.GetFileWennEindeutigGrossKleinschreibung(TmpFile.Directory, _Filename);
			// Only the full path is used here. Any file at that path is deleted before the move.
			string destFile = TmpFile.Directory.CreateFile(_Filename).FullName;

			if (existingDataFile != null)
			{
				existingDataFile.DeleteIfExists();
				FileSystem.Current.GetFile(destFile).DeleteIfExists();
			}
			else
			{
				IFile destFileObj = FileSystem.Current.GetFile(destFile);
				destFileObj.DeleteIfExists();
			}
			TmpFile.MoveTo(destFile);
			// Reached only after the move, so the modified flag stays set if an exception occurs
			// earlier.
			m_bIsModified = false;
		}

		virtual public CSuccessResult InitDataFromNewAssistent_CanBlock(CAssistentMainPage_NewDocument _Assistent)
		{
			return CSuccessResult.OK();
		}

		virtual public bool IsModified()
		{
			return m_bIsModified;
		}
		virtual public void SetModified(bool _bModified = true)
		{
			m_bIsModified = _bModified;
		}

		virtual public bool SupportEmailProjektData()
		{
			return false;
		}

		virtual public Task OpenDocument(PageBaseWithProgress Parent, IFile File)
		{
			CView vw = CreateView();
			// The view gets only the file name; the folder comes from the document.
			vw.FileNameToOpen = File.Name;
			return Parent.StartNewPage(vw, true);
		}

		virtual public bool HabeZugangsrecht()
		{
			return true;
		}

		public string GetDatenstandLastWriteTime()
		{
			// Null for no file name, no file object or a missing file; otherwise the last write
			// time formatted as day.month.year hours:minutes.
			if (string.IsNullOrEmpty(m_Filename))return null;
			var file = GetFile(m_Filename);
            if (file == null) return null;

            if (!file.Exists)return null;
            return string.Format("{0:dd.MM.yyyy HH:mm}", file.LastWriteTime);
		}

		public override CSuccessResult OnOpenDocumentNow(string _Filename)
		{
			using (CLockFile LockFile = new CLockFile(_Filename))
			{
				// Da erst Lock erlangt wird, und dann geschaut wird ob Datei existiert, wird das auch bei gleichzeitigem Zugriff (2 Espresso-Fenster) sicher abgefangen
				if (!LockFile.HasLock(out var strFehlermeldung)) return CSuccessResult.Fehler(strFehlermeldung);
				if (!FileExists(_Filename)) return CSuccessResult.Fehler("Datei existiert nicht");
				return base.OnOpenDocumentNow(_Filename);
			}
		}
		public override CSuccessResult OnSaveDocumentNow(string _Filename)
		{
			// The lock is held for the whole base save and released when the using block ends.
			// Opening and saving the same name therefore exclude each other.
			using (CLockFile LockFile = new CLockFile(_Filename))
			{
				if (!LockFile.HasLock(out var strFehlermeldung)) return CSuccessResult.Fehler(strFehlermeldung);
				return base.OnSaveDocumentNow(_Filename);
			}
		}

	}
}
