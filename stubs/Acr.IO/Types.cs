// Stand-in for the Acr.IO package: interfaces, enums and helper types (values of the enums match System.IO).
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.IO
{
    public enum FileMode { CreateNew = 1, Create = 2, Open = 3, OpenOrCreate = 4, Truncate = 5, Append = 6 }
    public enum FileAccess { Read = 1, Write = 2, ReadWrite = 3 }
    public enum FileShare { None = 0, Read = 1, Write = 2, ReadWrite = 3, Delete = 4 }
    public enum FsSearchOption { TopDirectoryOnly, AllDirectories }

    public class FileCopyProgress
    {
        public FileCopyProgress(long BytesCopied, long TotalBytes)
        {
            this.BytesCopied = BytesCopied;
            this.TotalBytes = TotalBytes;
        }
        public long BytesCopied { get; }
        public long TotalBytes { get; }
        public int PercentComplete => TotalBytes <= 0 ? 100 : (int)(BytesCopied * 100 / TotalBytes);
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
        string MimeType { get; }
        IDirectory Directory { get; }
        DateTime LastAccessTime { get; }
        DateTime CreationTime { get; }
        IFile CopyTo(string path);
        Task<IFile> CopyToAsync(string path, bool overwrite = false, Action<FileCopyProgress> onProgress = null, CancellationToken cancelToken = default(CancellationToken));
        System.IO.Stream Create();
        void Delete();
        void MoveTo(string path);
        System.IO.Stream Open(FileMode mode);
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
            Start();
        }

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
