/*
 * Maintains an index database with one item per document file in the document folder whose
 * extension matches the template document's extension, and stores it as MF_IndexDatenbank.xmfd.
 * InitDatenbank reads the stored index, then UpdateDatenbank scans the folder. It reloads each
 * file that has no entry or whose date and size no longer match, and drops entries whose file is
 * gone. The index is saved only if something changed. Subclasses supply the document type, new
 * items, and how an item is filled from an opened document. The item list is kept sorted by file
 * name, ignoring case, so lookups use binary search and new items go in at the insertion point
 * that search returns.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObbeNex.AssistentBase;
using ObbeNex.DocView;

using DebugT = System.Diagnostics.Debug;
using System.Runtime;
using ObbeNex.Pages;
using System.Threading;
using System.Diagnostics;
using ObbeNex;

namespace ObbeNex.Base
{
    /// <summary>
    /// Index-Datenbank mit _DocTemplate gebildet aus dem Dateien mit der Erweiterung des Supportierten Mainframe
    /// </summary>
    public abstract class CIndexDatenbankBase<T, TDoc> : CDocument
        where T : CIndexDatenbankItemBase, new()
        where TDoc : CDocument
    {
        public const int CurrentMainVersionIndexDatenbank = 1;
        public CIndexDatenbankBase(int _CurrentVersionIndexDatenbank)
        {
            // The saved version is offset by 10000, so a subclass version of 1 is written as 10001
            // and must match exactly when the file is read back.
            m_CurrentVersionXmlForSave = 10000 + _CurrentVersionIndexDatenbank;
            m_IndexDatenbankItemBaseArray = new CIndexDatenbankItemBaseArray<T>(CreateIndexDBItem);
        }
        private CIndexDatenbankItemBaseArray<T> m_IndexDatenbankItemBaseArray;
        /// <summary>
        /// Rejects a stored index whose version differs from this build's value, e.g. "Version
        /// erwartet: 10002 gefunden: 10001", so an index in an older layout is not used.
        /// </summary>
        public override CSuccessResult CheckCurrentVersionXmlFromFile()
        {
            if (m_CurrentVersionXmlForSave != m_CurrentVersionXmlFromFile)
            {
                return CSuccessResult.Fehler(string.Format("Version erwartet: {0} gefunden: {1}", m_CurrentVersionXmlForSave, m_CurrentVersionXmlFromFile));
            }
            return CSuccessResult.OK();
        }

        /// <summary>
        /// The same registration serves loading and saving; the direction and version arguments do
        /// not change what is registered.
        /// </summary>
        protected override void UpdateComponentsForLoadOrSave(bool bSave, int Version)
        {
            AddXmlElement(m_IndexDatenbankItemBaseArray);
        }

        /// <summary>
        /// Names of files that were processed but gave no index change, kept sorted and free of
        /// duplicates with the same name comparer as the main list.
        /// </summary>
        private List<T> m_NotSync = new List<T>();
        private TDoc _DocTemplate = null;
        /// <summary>
        /// Created on first use and then reused; it only supplies the base path and file extension
        /// of the documents being indexed.
        /// </summary>
        private TDoc m_DocTemplate
        {
            get
            {
                if (_DocTemplate == null)
                {
                    _DocTemplate = CreateDoc();
                }
                return _DocTemplate;
            }
        }
        /// <summary>
        /// Returns true when the entry was filled or changed. On false, a new entry is not added to
        /// the list and the file name goes into m_NotSync instead.
        /// </summary>
        protected abstract bool InitIndexEintragFrom(T Eintrag, TDoc doc);
        protected abstract TDoc CreateDoc();
        protected abstract T CreateIndexDBItem();
        /// <summary>
        /// Shared comparers that compare file names without regard to case; every sorted list and
        /// binary search in this class must use them, or lookups miss entries.
        /// </summary>
        private static CCompare_String m_Compare_String = new CCompare_String();
        private static CCompare_DokName m_Compare_DokName = new CCompare_DokName();
        /// <summary>
        /// Both progress helpers accept a null parent and then do nothing, so callers without a
        /// progress display can pass null.
        /// </summary>
        public void SetProgressIndeterminate(ISetProgressInterface Parent, string MsgText = null)
        {
            if (Parent != null)
            {
                Parent.SetProgressIndeterminate(MsgText);
            }
        }
        public void SetProgress(ISetProgressInterface Parent, double Current, double Count, string strProgressText = null)
        {
            if (Parent != null)
            {
                Parent.SetProgress(Current, Count, strProgressText);
            }
        }
        /// <summary>
        /// Datenbank initialisieren ohne rudimentären Fortschrittsanzeige
        /// Ist für den Aufruf aus dem Hauptprocess ausgelegt.
        /// </summary>
        public void InitDatenbankNow(PageBaseWithProgress Parent)
        {
            var CancelTokenSource = new CancellationTokenSource();
            PageBaseWithProgress.T_CanClosePageHandler e = () =>
            {
                CancelTokenSource.Cancel();
                return Task.FromResult(true);
            };
            Parent.CanClosePageHandler.Add(e);
            Task.Run(() => InitDatenbank(Parent, CancelTokenSource)).Wait();

            Parent.CanClosePageHandler.Remove(e);
        }
        /// <summary>
        /// für einen Background-Worker ausgelegt
        /// </summary>
        public void InitDatenbankNow(ISetProgressInterface SetProgressInterface, CancellationTokenSource CancelTokenSource)
        {
            // Blocks the calling thread until reading, updating and saving are done.
            InitDatenbank(SetProgressInterface, CancelTokenSource).Wait();
        }
        /// <summary>
        /// beim Aufruf vom Hauptprocess kann der CancelTokenSource-Parameter = null sein
        /// </summary>
        public async Task InitDatenbank(ISetProgressInterface Parent,
                CancellationTokenSource cancelTokenSource)
        {
            await ReadDatenbank(Parent);

            if (await UpdateDatenbank(Parent, cancelTokenSource))
            {
                await SaveDatenbank(Parent);
            }
            SetProgressIndeterminate(Parent);
        }
        public override string GetProjektTitle()
        {
            return "Indexdatenbank";
        }
        public override string GetProjektFilesBasePath()
        {
            return m_DocTemplate.GetProjektFilesBasePath();
        }
        public override string GetProjektFilesExtension()
        {
            return "xmfd";
        }
        public override CView CreateView()
        {
            return null;
        }
        protected override CAssistentMainPage_NewDocument CreateNewDocumentAssistent()
        {
            return null;
        }
        protected virtual string GetNameIndexDB()
        {
            return "IndexDB";
        }
        /// <summary>
        /// Base name of the index file; the extension is added when reading and saving.
        /// </summary>
        string m_DatenbankDatei = @"MF_IndexDatenbank";
        public async Task ReadDatenbank(ISetProgressInterface Parent)
        {
            SetProgressIndeterminate(Parent, "Lese " + GetNameIndexDB());
            await OnOpenDocument(m_DatenbankDatei + "." + GetProjektFilesExtension());
        }
        /// <summary>
        /// Inserts into a list kept sorted without regard to case, and ignores names already
        /// present. For example, with [a, c] and "B", BinarySearch returns -2, its complement 1 is
        /// the insertion point, and the result is [a, B, c].
        /// </summary>
        static void SortedInsert(List<string> lst, string Text)
        {
            var index = lst.BinarySearch(Text, m_Compare_String);
            if (index < 0)
            {
                index = ~index;
                lst.Insert(index, Text);
            }
        }
        /// <summary>
        /// aktualisiert die Datenbank und gibt Bescheid ob die Datenbank auf die Platte gespeichert werden muss
        /// </summary>
        async Task<bool> UpdateDatenbank(ISetProgressInterface Parent,
                    CancellationTokenSource cancelTokenSource)
        {
            var bChanged = false;
            var lstFiles = await GetDocumentFolder().GetFilesAsync();

            var NeedUpdateFiles = new List<Acr.IO.IFile>();
            var CurrentFilenames = new List<string>();

            foreach (var CurFile in lstFiles)
            {
                // Only files with the template document's extension, compared without regard to
                // case, take part; other files are neither indexed nor protect an entry from
                // removal.
                if (CCompare.CompareNoCase(CFileHelper.GetExtension(CurFile.FullName), m_DocTemplate.GetProjektFilesExtension())
                    == 0)
                {
                    // The names are collected sorted so that the cleanup loop below can find them
                    // with binary search.
                    SortedInsert(CurrentFilenames, CurFile.Name);
                    if (NeedUpdateDatenbankFile(CurFile))
                    {
                        NeedUpdateFiles.Add(CurFile);
                    }
                }
            }
            int Count = NeedUpdateFiles.Count;
            if (Count > 0)
            {
                // Progress is reported at most about once a second. The first report comes only
                // after more than 1000 ms, so short updates show no count.
                var LastMsgTime = DateTime.Now;
                int i = 0;
                for (; i < Count; i++)
                {
                    // Cancellation is checked before each file; returning here skips the cleanup
                    // of removed files.
                    if (cancelTokenSource != null && cancelTokenSource.Token.IsCancellationRequested)
                    {
                        return bChanged;
                    }
                    var TestTime = DateTime.Now;
                    var DiffTime = TestTime - LastMsgTime;
                    if (DiffTime.TotalMilliseconds > 1000)
                    {
                        LastMsgTime = TestTime;
                        SetProgress(Parent, i, Count, string.Format("Aktualisiere {0} {1}/{2}", GetNameIndexDB(), i + 1, Count));
                    }
                    if (await UpdateDatenbankFile(NeedUpdateFiles[i]))
                    {
                        bChanged = true;
                    }
                }
            }
            SetProgressIndeterminate(Parent, GetNameIndexDB() + " aufräumen");
            // Walks backwards so that RemoveAt does not shift entries that have not been checked
            // yet.
            for (int i = m_IndexDatenbankItemBaseArray.GetList().Count - 1; i >= 0; i--)
            {
                var X = (CIndexDatenbankItemBase)m_IndexDatenbankItemBaseArray.GetList()[i];
                // An entry whose file name is no longer in the folder is dropped, and the index
                // must then be saved.
                if (CurrentFilenames.BinarySearch(X.m_XmlFilename.Value, m_Compare_String) < 0)
                {
                    m_IndexDatenbankItemBaseArray.GetList().RemoveAt(i);
                    bChanged = true;
                }
            }
            return bChanged;
        }
        /// <summary>
        /// Builds an item with only the file name set, used as a search key for binary search and
        /// as an m_NotSync entry.
        /// </summary>
        private T CreateNewItem(string Filename)
        {
            var r = new T();
            r.m_XmlFilename.Value = Filename;
            return r;
        }
        /// <summary>
        /// Relies on the list being sorted by m_Compare_DokName. When the name is missing, Index is
        /// negative and its bitwise complement is the position where the name belongs.
        /// </summary>
        private T FindItem_H(string Filename, List<T> lst, out int Index)
        {
            var S = CreateNewItem(Filename);
            Index = lst.BinarySearch(S, m_Compare_DokName);
            if (Index < 0)
            {
                return null;
            }
            return lst[Index];
        }
        public T FindItem(string Filename, out int Index)
        {
            return FindItem_H(Filename, m_IndexDatenbankItemBaseArray.GetList(), out Index);
        }
        public T FindNotSyncItem(string Filename, out int Index)
        {
            return FindItem_H(Filename, m_NotSync, out Index);
        }
        /// <summary>
        /// A file needs reloading when it has no entry or when its stored date and size no longer
        /// match the file.
        /// </summary>
        bool NeedUpdateDatenbankFile(Acr.IO.IFile CurFile, out int Index, out T IndexEintrag)
        {
            IndexEintrag = FindItem(CurFile.Name, out Index);
            return IndexEintrag == null || (false == IndexEintrag.MatchFileDateTimeSize(CurFile));
        }
        bool NeedUpdateDatenbankFile(Acr.IO.IFile CurFile)
        {
            return NeedUpdateDatenbankFile(CurFile, out int _, out T _);
        }
        /// <summary>
        /// wird die Datenbank Aktualisiert gibt Bescheid ob die Datenbank auf die Platte gespeichert werden muss
        /// </summary>
        public async Task<bool> UpdateDatenbankFile(Acr.IO.IFile CurFile, TDoc Doc = null)
        {
            if (Doc == null)
            {
                Doc = CreateDoc();
                var X = await Doc.OnOpenDocument(CurFile.Name);
                if (!CSuccessResult.Success(X))
                {
                    return false;
                }
            }
            int Index;
            var bChanged = false;
            // The search result is kept: for a new item, the negative Index gives its insertion
            // point, and the list is not changed between this search and the insert below.
            var IndexEintrag = FindItem(CurFile.Name, out Index);
            bool bItemIsNew = (IndexEintrag == null);
            if (bItemIsNew)
            {
                IndexEintrag = CreateIndexDBItem();
                // A new entry takes all file data including the name; an existing one keeps its
                // name, which is its sort key, so the list order stays valid.
                IndexEintrag.InitFrom(CurFile);
            }
            else
            {
                IndexEintrag.InitAllButNameFrom(CurFile);
            }
            // An existing entry keeps the file data copied above even when this call returns
            // false, but the result then stays false.
            if (InitIndexEintragFrom(IndexEintrag, Doc))
            {
                if (bItemIsNew)
                {
                    // Turns the negative search result into the insertion point so the list stays
                    // sorted by name.
                    Index = ~Index;
                    m_IndexDatenbankItemBaseArray.GetList().Insert(Index, IndexEintrag);
                }
                bChanged = true;
            }
            if (!bChanged)
            {
                // Records the file in m_NotSync once, sorted by name; a second failing update of
                // the same file adds nothing.
                var NewItem = CreateNewItem(CurFile.Name);
                Index = m_NotSync.BinarySearch(NewItem, m_Compare_DokName);
                if (Index < 0)
                {
                    Index = ~Index;
                    m_NotSync.Insert(Index, NewItem);
                }
            }
            return bChanged;
        }
        public async Task SaveDatenbank(ISetProgressInterface Parent)
        {
            SetProgressIndeterminate(Parent, "Speichere " + GetNameIndexDB());
            await OnSaveDocument(m_DatenbankDatei + "." + GetProjektFilesExtension());
        }
        /// <summary>
        /// Orders file-name strings without regard to case, matching the item comparer below so
        /// that both lists sort the same way.
        /// </summary>
        class CCompare_String : IComparer<string>
        {
            public int Compare(string x, string y)
            {
                return CCompare.CompareNoCase(x, y);
            }
        }

        /// <summary>
        /// Vergleicht nach Dokumentnamen
        /// </summary>
        class CCompare_DokName : IComparer<CIndexDatenbankItemBase>
        {
            public int Compare(CIndexDatenbankItemBase x, CIndexDatenbankItemBase y)
            {
                return CCompare.CompareNoCase(x.m_XmlFilename.Value,
                    y.m_XmlFilename.Value);
            }
        }
    }
}
