// Stand-in for the Acr.IO package: FileSystem.Current and IFileSystem over System.IO.
// The roots AppData, Cache, Public and Temp are folders under the data folder (env VELVIREX_DATA,
// default ~/.velvirex), read on each use and created on demand.
using System;

namespace Acr.IO
{
    public interface IFileSystem
    {
        IDirectory AppData { get; }
        IDirectory Cache { get; }
        IDirectory Public { get; }
        IDirectory Temp { get; }
        IFile GetFile(string path);
        IDirectory GetDirectory(string path);
    }

    public class FileSystem : IFileSystem
    {
        public static IFileSystem Current { get; set; } = new FileSystem();

        public static string GetDataFolder()
        {
            string Data = Environment.GetEnvironmentVariable("VELVIREX_DATA");
            if (String.IsNullOrEmpty(Data))
                Data = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".velvirex");
            return Data;
        }

        static IDirectory GetRoot(string Name)
        {
            return new CDirectory(Name, true);
        }

        public IDirectory AppData => GetRoot("AppData");
        public IDirectory Cache => GetRoot("Cache");
        public IDirectory Public => GetRoot("Public");
        public IDirectory Temp => GetRoot("Temp");

        public IFile GetFile(string path)
        {
            return new CFile(path);
        }

        public IDirectory GetDirectory(string path)
        {
            return new CDirectory(path);
        }
    }
}
