/*
 * Wraps either a file or a directory from the Acr.IO abstraction as one list-view item. Name, date
 * and size come through virtual getters that subclasses can override. A non-null m_Directory makes
 * the item a directory, while renaming, deleting and the parent lookup test m_File first. Static
 * comparers put the directory group first and then order by name, date or size. The item can also
 * check its parent directory for name clashes, rename within that parent, ask for delete
 * confirmation in a German dialog and delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using System.IO;
using static Acr.IO.FileSystem;

namespace ObbeNex.Base
{
    public class CListViewItemFile : CListViewItem, IMatchSuchbegriff
    {
        /// <summary>
        /// A directory gives its own name; a file goes through GetFileName, so subclasses can
        /// replace only the file part.
        /// </summary>
        public virtual string GetName() { return m_Directory != null ? m_Directory.Name : GetFileName(); }
        public string m_Name => GetName();
        /// <summary>
        /// Directories report their own time. Files go through the overridable
        /// GetFileLastWriteTime, which can never yield null.
        /// </summary>
        protected virtual DateTime?  GetLastWriteTime() { return m_IsDirectory ? m_Directory?.LastWriteTime : GetFileLastWriteTime(); }
        public DateTime? m_LastWriteTime => GetLastWriteTime();
        protected virtual bool GetIsVisibleFileDate() { return true; }
        public bool m_IsVisible_FileDate => GetIsVisibleFileDate();

        /// <summary>
        /// Directories report 0 without touching m_File, which is null for them.
        /// </summary>
        public long m_Length => m_IsDirectory ? 0 : GetFileLength();
        public bool m_IsDirectory => IsDirectory();
        public Acr.IO.IFile m_IFile => m_File;
        public Acr.IO.IDirectory m_IDirectory => m_Directory;
      
        protected virtual bool IsDirectory()
        {
            return m_Directory != null;
        }

        protected virtual long GetFileLength()
        {
            return m_File.Length;
        }
        protected virtual string GetFileName()
        {
            return m_File.Name;
        }
        protected virtual DateTime GetFileLastWriteTime()
        {
            return m_File.LastWriteTime;
        }

        public string m_DisplayName => m_Name;
        public CListViewItemFile(Acr.IO.IFile _File) : this(_File, null)
        {
        }
        public CListViewItemFile(Acr.IO.IDirectory _Directory) : this(null, _Directory)
        {
        }

        protected Acr.IO.IFile m_File;
        protected Acr.IO.IDirectory m_Directory;

        /// <summary>
        /// Either argument may be null; the single-argument constructors pass null for the other
        /// one.
        /// </summary>
        public CListViewItemFile(Acr.IO.IFile _File, Acr.IO.IDirectory _Directory)
        {
            m_File = _File;
            m_Directory = _Directory;
        }

        public virtual string GetLastWriteTimeToDisplayString()
        {
            // Date only, as two-digit day and month with a four-digit year; an item without a time
            // gives an empty string.
            return m_LastWriteTime.HasValue ? String.Format("{0:dd.MM.yyyy}", m_LastWriteTime.Value) : "";
        }

        /// <summary>
        /// The search term is matched against the name without its extension, so typing only an
        /// extension does not find a file.
        /// </summary>
        public virtual bool Match(string Suchbegriff)
        {
            if(CCommon.Contains(CFileHelper.GetFilenameWithoutExtension(m_Name), Suchbegriff))
                return true;
            return false;
        }

        public static int Compare_IsDir(CListViewItemFile lhs, CListViewItemFile rhs)
        {
            // The minus sign reverses the order CCompare.Compare gives the two directory flags. A
            // nonzero result means exactly one side is a directory.
            int nCompared = -CCompare.Compare(lhs.m_IsDirectory, rhs.m_IsDirectory);
            if (nCompared != 0)
                return nCompared;
            return 0;
        }


        public static int Compare_Name(CListViewItemFile lhs, CListViewItemFile rhs)
        {
            int nCompared = Compare_IsDir(lhs, rhs);
            if(nCompared != 0)
                return nCompared;

            // Within the same group, names are ordered ignoring case.
            return CCompare.CompareNoCase(lhs.m_Name, rhs.m_Name);
        }

        public static int Compare_LastWriteTimeDate_Base(CListViewItemFile lhs, CListViewItemFile rhs)
        {
            int nCompared = Compare_IsDir(lhs, rhs);
            if (nCompared != 0)
                return nCompared;

            // If either time is missing, the HasValue flags decide the order instead of the dates.
            if (!lhs.m_LastWriteTime.HasValue || !rhs.m_LastWriteTime.HasValue)
                return CCompare.Compare(lhs.m_LastWriteTime.HasValue, rhs.m_LastWriteTime.HasValue);

            // Both times are converted to T_Datum and compared in that form rather than as
            // DateTime.
            T_Datum lhsDate = new T_Datum();
            lhsDate.InitFrom(lhs.m_LastWriteTime.Value);

            T_Datum rhsDate = new T_Datum();
            rhsDate.InitFrom(rhs.m_LastWriteTime.Value);

            return CCompare.Compare(lhsDate, rhsDate);
        }
        public static int Compare_LastWriteTimeDate(CListViewItemFile lhs, CListViewItemFile rhs)
        {

            int nCompared = Compare_LastWriteTimeDate_Base(lhs, rhs);
            if (nCompared != 0)
                return nCompared;

            // Equal dates fall back to reversed name order. The directory check inside
            // Compare_Name is already 0 at this point.
            return -Compare_Name(lhs, rhs);
        }

        public static int Compare_Groesse(CListViewItemFile lhs, CListViewItemFile rhs)
        {
            int nCompared = Compare_IsDir(lhs, rhs);
            if (nCompared != 0)
                return nCompared;


            // Sizes are compared with the tolerance argument 0.001 passed to CCompare.
            return CCompare.Compare(lhs.m_Length, rhs.m_Length, 0.001);
        }



        /// <summary>
        /// For a directory, GetRenamedDirName("") joins the parent path with an empty name, which
        /// yields the parent path itself.
        /// </summary>
        Acr.IO.IDirectory GetParentDirectoy()
        {
            if (m_File != null)
                return m_File.Directory;

            string strNewPath = GetRenamedDirName("");
            return Acr.IO.FileSystem.Current.GetDirectory(strNewPath);
        }
        public Task<bool> ExistsAsFile(string NewName)
        {
            // Looks for a file of that name next to this item, in the same parent directory.
            var parentDir = Acr.IO.FileSystem.Current.GetDirectory(GetParentDirName());
            return Task.FromResult(parentDir.FileExists(NewName));
        }
        public async Task<bool> ExistsAsDirectory(string NewName)
        {
            // Lists the sibling directories and compares each name case-insensitively, so a
            // differently cased name still counts as taken.
            IReadOnlyList<Acr.IO.IDirectory> arDirs = await Acr.IO.FileSystem.Current.GetDirectory(GetParentDirName()).GetDirectoriesAsync();
            foreach (Acr.IO.IDirectory Directory in arDirs)
            {
                if (CCompare.CompareNoCase(Directory.Name, NewName) == 0)
                    return true;
            }
            return false;
        }
        public async Task<bool> ExistsAsFileOrDirectory(string NewName)
        {
            if (await ExistsAsFile(NewName))
                return true;
            if (await ExistsAsDirectory(NewName))
                return true;

            return false;
        }

        internal string GetNewName(string NewName, string ExtensionIfIsFile)
        {
            // Directories keep the name as given; files get a dot and the extension, e.g.
            // "Bericht" with "pdf" gives "Bericht.pdf".
            return m_IsDirectory ? NewName : NewName + "." + ExtensionIfIsFile;
        }

        string GetParentDirName()
        {
            if (m_File != null)
            {
                return m_File.Directory.FullName;
            }

            // Cuts at the last slash or backslash, e.g. "/a/b/c" gives "/a/b". Without any
            // separator LastIndexOfAny returns -1 and Substring throws.
            int nLastIndex = m_Directory.FullName.LastIndexOfAny(new char[] { '\\', '/' });
            return m_Directory.FullName.Substring(0, nLastIndex);

        }

        string GetRenamedDirName(string NewName)
        {
            // Only directory items may build a renamed path; file items rename through m_File
            // instead.
            if (m_Directory == null)
                throw new InvalidOperationException("internal error: GetRenamedDirName called from File and not Directory");

            string strParentDirName = GetParentDirName();
            // Parent and new name are joined with a separator, so the result is a sibling path.
            return Path.Combine(strParentDirName, NewName);

        }

        /// <summary>
        /// Both branches keep the item in its current parent directory and only change the last
        /// path part.
        /// </summary>
        public virtual void Rename(string NewName)
        {
            if (m_File != null)
            {
                // The target path lies in the same directory and is passed to MoveTo.
                m_File.MoveTo(Path.Combine(m_File.Directory.FullName, NewName));
            }
            else
            {

                string toName = GetRenamedDirName(NewName);
                m_Directory.MoveTo(toName);
            }
        }

        /// <summary>
        /// Resolves to true when the user picks the yes button. For directories the text and button
        /// warn that all subdirectories go too.
        /// </summary>
        public Task<bool> AskForDelete(Page Parent)
        {
            string strMsgFormat = m_IsDirectory ? "Wirklich das Verzeichnis {0} MIT ALLEN Unterverzeichnisen löschen?" : "Wirklich die Datei {0} löschen?";
            string strYesText = m_IsDirectory ? "Ja, alles" : "Ja";
            return Parent.DisplayAlert("Achtung", String.Format(strMsgFormat, m_Name), strYesText, "Nein");
        }
        /// <summary>
        /// Deletes without asking, and directories are deleted recursively; callers show
        /// AskForDelete first.
        /// </summary>
        public virtual void DeleteOhneAbfrage()
        {
            if (m_File != null)
                m_File.Delete();
            else
                m_Directory.Delete(true);
        }

        public virtual bool IsShortInfoText()
        {
            return true;
        }
        public virtual string GetFileInfoAsText()
        {
            // m_LastWriteTime is passed twice, once formatted as date and once as hour:minute. A
            // null value leaves both fields empty.
            return String.Format("{0}\nDatum: {1:dd.MM.yyyy}\nUhrzeit: {2:HH:mm}\nGröße: {3}", m_Name, 
                m_LastWriteTime, m_LastWriteTime, CFileHelper.GetFileSizeText(m_Length));
        }
    }
}
