// Stand-in for Xam.Plugin.Media (namespace Plugin.Media.Abstractions): the media interface, options and MediaFile.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize { Small, Medium, Large, Full }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public int CompressionQuality { get; set; } = 100;
    }

    public class StoreCameraMediaOptions : PickMediaOptions
    {
        // Unterordner unter Pictures und Dateiname der Aufnahme
        public string Directory { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Unlike the plugin's MediaFile, this stub has no GetStream or AlbumPath, so callers get only
    /// Path.
    /// </summary>
    public sealed class MediaFile : IDisposable
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }

        public void Dispose()
        {
            Path = null;
        }
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default(CancellationToken));
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default(CancellationToken));
    }
}
