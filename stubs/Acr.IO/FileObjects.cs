// Stand-in for the Acr.IO package: IFile and IDirectory implemented over System.IO.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Acr.IO
{
    internal class CFile : IFile
    {
        readonly System.IO.FileInfo m_Info;

        public CFile(string path)
        {
            m_Info = new System.IO.FileInfo(path);
        }

        System.IO.FileInfo Info
        {
            get { m_Info.Refresh(); return m_Info; }
        }

        public string Name => m_Info.Name;
        public string FullName => m_Info.FullName;
        public string Extension => m_Info.Extension;
        public long Length => Info.Length;
        public bool Exists => Info.Exists;
        public IDirectory Directory => new CDirectory(m_Info.DirectoryName);
        public DateTime LastWriteTime => Info.LastWriteTime;

        void CreateDirectory()
        {
            System.IO.Directory.CreateDirectory(m_Info.DirectoryName);
        }

        public System.IO.Stream Create()
        {
            CreateDirectory();
            return m_Info.Create();
        }

        public void Delete()
        {
            m_Info.Delete();
        }

        public void MoveTo(string path)
        {
            System.IO.File.Move(FullName, path);
        }

        public System.IO.Stream Open(FileMode mode, FileAccess access)
        {
            return Open(mode, access, FileShare.None);
        }

        public System.IO.Stream Open(FileMode mode, FileAccess access, FileShare share)
        {
            if (mode != FileMode.Open && mode != FileMode.Truncate)
                CreateDirectory();
            return new System.IO.FileStream(FullName, (System.IO.FileMode)mode, (System.IO.FileAccess)access, (System.IO.FileShare)share);
        }

        public System.IO.Stream OpenRead()
        {
            return m_Info.OpenRead();
        }

        public System.IO.StreamReader OpenText()
        {
            return m_Info.OpenText();
        }

        // schreibt die Datei neu (ein vorhandener Inhalt wird verworfen)
        public System.IO.Stream OpenWrite()
        {
            return Open(FileMode.Create, FileAccess.Write, FileShare.Read);
        }

        public override string ToString() => FullName;
    }

    internal class CDirectory : IDirectory
    {
        readonly System.IO.DirectoryInfo m_Fest;
        readonly string m_Wurzel;

        public CDirectory(string path)
        {
            m_Fest = new System.IO.DirectoryInfo(path);
        }

        // eine Wurzel (AppData, Public ...) liegt bei jeder Verwendung im aktuellen Datenordner und wird bei Bedarf angelegt
        internal CDirectory(string wurzel, bool bWurzel)
        {
            m_Wurzel = wurzel;
        }

        System.IO.DirectoryInfo m_Info => m_Wurzel == null ? m_Fest
            : System.IO.Directory.CreateDirectory(System.IO.Path.Combine(FileSystem.GetDataFolder(), m_Wurzel));

        public string Name => m_Info.Name;
        public string FullName => m_Info.FullName;
        public bool Exists { get { m_Info.Refresh(); return m_Info.Exists; } }
        public DateTime LastWriteTime { get { m_Info.Refresh(); return m_Info.LastWriteTime; } }
        public IDirectory Parent => m_Info.Parent == null ? null : new CDirectory(m_Info.Parent.FullName);

        public IEnumerable<IFile> Files => Exists ? m_Info.EnumerateFiles().Select(f => (IFile)new CFile(f.FullName)).ToList() : new List<IFile>();

        // liefert das Dateiobjekt im (bei Bedarf angelegten) Verzeichnis; die Datei selbst entsteht erst beim Schreiben
        public IFile CreateFile(string fileName)
        {
            m_Info.Create();
            return GetFile(fileName);
        }

        public IDirectory CreateSubdirectory(string name)
        {
            m_Info.Create();
            return new CDirectory(m_Info.CreateSubdirectory(name).FullName);
        }

        public bool FileExists(string fileName)
        {
            return System.IO.File.Exists(System.IO.Path.Combine(FullName, fileName));
        }

        public IFile GetFile(string fileName)
        {
            return new CFile(System.IO.Path.Combine(FullName, fileName));
        }

        public void MoveTo(string path)
        {
            m_Info.MoveTo(path);
        }

        public void Delete(bool recursive = false)
        {
            m_Info.Delete(recursive);
        }

        static System.IO.SearchOption ToSearchOption(FsSearchOption searchOption)
        {
            return searchOption == FsSearchOption.AllDirectories ? System.IO.SearchOption.AllDirectories : System.IO.SearchOption.TopDirectoryOnly;
        }

        public Task<IEnumerable<IFile>> GetFilesAsync(string searchPattern = null, FsSearchOption searchOption = FsSearchOption.TopDirectoryOnly)
        {
            return Task.Run(() => (IEnumerable<IFile>)m_Info.GetFiles(searchPattern ?? "*", ToSearchOption(searchOption))
                .Select(f => (IFile)new CFile(f.FullName)).ToList());
        }

        public DirectoryListTask GetDirectoriesAsync(string searchPattern = null, FsSearchOption searchOption = FsSearchOption.TopDirectoryOnly)
        {
            return new DirectoryListTask(() => m_Info.GetDirectories(searchPattern ?? "*", ToSearchOption(searchOption))
                .Select(d => (IDirectory)new CDirectory(d.FullName)).ToList());
        }

        public override string ToString() => FullName;
    }
}
