// Stand-in for the Acr.IO package: interfaces, enums and helper types (values of the enums match System.IO).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Acr.IO
{
    public enum FileMode { Create = 2, Open = 3, Truncate = 5, Append = 6 }
    public enum FileAccess { Write = 2 }
    public enum FileShare { None = 0, Read = 1 }
    public enum FsSearchOption { TopDirectoryOnly, AllDirectories }

    // Only named in the signature of a copy method that WebServerBase's own IFile class declares; nothing reports progress.
    public class FileCopyProgress
    {
    }

    public interface IFileSystemObject
    {
        string Name { get; }
        string FullName { get; }
        bool Exists { get; }
        DateTime LastWriteTime { get; }
    }

    public interface IFile : IFileSystemObject
    {
        string Extension { get; }
        long Length { get; }
        IDirectory Directory { get; }
        System.IO.Stream Create();
        void Delete();
        void MoveTo(string path);
        System.IO.Stream Open(FileMode mode, FileAccess access);
        System.IO.Stream Open(FileMode mode, FileAccess access, FileShare share);
        System.IO.Stream OpenRead();
        System.IO.StreamReader OpenText();
        System.IO.Stream OpenWrite();
    }

    public interface IDirectory : IFileSystemObject
    {
        IDirectory Parent { get; }
        IEnumerable<IFile> Files { get; }
        IFile CreateFile(string fileName);
        IDirectory CreateSubdirectory(string name);
        bool FileExists(string fileName);
        IFile GetFile(string fileName);
        void MoveTo(string path);
        void Delete(bool recursive = false);
        Task<IEnumerable<IFile>> GetFilesAsync(string searchPattern = null, FsSearchOption searchOption = FsSearchOption.TopDirectoryOnly);
        DirectoryListTask GetDirectoriesAsync(string searchPattern = null, FsSearchOption searchOption = FsSearchOption.TopDirectoryOnly);
    }

    /// <summary>
    /// Result of GetDirectoriesAsync: callers keep it as Task&lt;IEnumerable&lt;IDirectory&gt;&gt; (Wait/Result)
    /// or await it into an IReadOnlyList&lt;IDirectory&gt;.
    /// </summary>
    public class DirectoryListTask : Task<IEnumerable<IDirectory>>
    {
        public DirectoryListTask(Func<IEnumerable<IDirectory>> List) : base(List)
        {
            // Unlike a plain Task constructor, which leaves the task unstarted, this one schedules
            // it at once.
            Start();
        }

        /// <summary>
        /// Unlike Task&lt;T&gt;, whose awaiter yields its own result type, awaiting an expression
        /// typed as DirectoryListTask yields a new IReadOnlyList copy; through a
        /// Task&lt;IEnumerable&lt;IDirectory&gt;&gt; reference the base awaiter applies.
        /// </summary>
        public new System.Runtime.CompilerServices.TaskAwaiter<IReadOnlyList<IDirectory>> GetAwaiter()
        {
            return ContinueWith(t => (IReadOnlyList<IDirectory>)new List<IDirectory>(t.GetAwaiter().GetResult()),
                TaskContinuationOptions.ExecuteSynchronously).GetAwaiter();
        }
    }

    public static class FileSystemExtensions
    {
        public static void DeleteIfExists(this IFile file)
        {
            if (file.Exists)
                file.Delete();
        }

        public static Task<System.IO.Stream> OpenWriteAsync(this IFile file)
        {
            return Task.Run(() => file.OpenWrite());
        }
    }
}
