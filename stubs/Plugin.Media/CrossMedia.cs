// Stand-in for Xam.Plugin.Media (CrossMedia.Current): the camera of the headless phone.
// The camera "sees" the pictures in <data>/Camera/: each take or pick uses the first one (by name) and
// removes it; with none left a file <data>/Camera/cancel means the user cancels (null), otherwise a
// plain grey JPEG with the date is made. <data>/Camera/none means there is no camera.
// Taken photos go to <Public>/Pictures/<Directory>/<Name>, picked ones to <Cache>/Pictures/.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using SkiaSharp;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new CMediaImplementation();
    }

    internal class CMediaImplementation : IMedia
    {
        static string CameraFolder => Path.Combine(Acr.IO.FileSystem.GetDataFolder(), "Camera");

        public Task<bool> Initialize() => Task.FromResult(true);

        /// <summary>
        /// The plugin checks whether the device has a camera; here only the absence of the marker
        /// file none decides.
        /// </summary>
        public bool IsCameraAvailable => !File.Exists(Path.Combine(CameraFolder, "none"));
        public bool IsTakePhotoSupported => true;
        public bool IsPickPhotoSupported => true;

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default(CancellationToken))
        {
            if (!IsCameraAvailable)
                throw new NotSupportedException("No camera available.");
            string Dir = Path.Combine(Acr.IO.FileSystem.Current.Public.FullName, "Pictures", options?.Directory ?? "");
            string Name = options?.Name;
            if (String.IsNullOrEmpty(Name))
                Name = "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".jpg";
            return Task.Run(() => CreatePhoto(Dir, Name, options ?? new StoreCameraMediaOptions()), token);
        }

        /// <summary>
        /// No gallery picker is shown as in the plugin: picking takes the same next camera-folder
        /// image, or generated picture, that a take would use.
        /// </summary>
        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default(CancellationToken))
        {
            string Dir = Path.Combine(Acr.IO.FileSystem.Current.Cache.FullName, "Pictures");
            string Name = "PICK_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".jpg";
            return Task.Run(() => CreatePhoto(Dir, Name, options ?? new PickMediaOptions()), token);
        }

        static MediaFile CreatePhoto(string Dir, string Name, PickMediaOptions options)
        {
            string Source = Directory.Exists(CameraFolder)
                ? Directory.GetFiles(CameraFolder).Where(f => Path.GetFileName(f) != "none" && Path.GetFileName(f) != "cancel").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault()
                : null;
            if (Source == null && File.Exists(Path.Combine(CameraFolder, "cancel")))
                return null;

            SKBitmap Bitmap = Source != null ? SKBitmap.Decode(Source) : CreateGreyPicture();
            if (Bitmap == null)
                throw new InvalidDataException("Camera picture cannot be read: " + Source);
            using (Bitmap)
            {
                double Scale = options.PhotoSize == PhotoSize.Small ? 0.25 : options.PhotoSize == PhotoSize.Medium ? 0.5 : options.PhotoSize == PhotoSize.Large ? 0.75 : 1;
                SKBitmap Scaled = Scale < 1 ? Bitmap.Resize(new SKImageInfo((int)(Bitmap.Width * Scale), (int)(Bitmap.Height * Scale)), SKFilterQuality.Medium) : Bitmap;

                Directory.CreateDirectory(Dir);
                string FullName = GetUniqueName(Dir, Name);
                using (var Image = SKImage.FromBitmap(Scaled))
                using (var Data = Image.Encode(SKEncodedImageFormat.Jpeg, Math.Max(1, Math.Min(100, options.CompressionQuality))))
                using (var Stream = File.Create(FullName))
                {
                    Data.SaveTo(Stream);
                }
                if (Scaled != Bitmap)
                    Scaled.Dispose();
                if (Source != null)
                    File.Delete(Source);
                return new MediaFile(FullName);
            }
        }

        // wie das Original: vorhandene Datei wird nicht überschrieben, sondern _1, _2 ... angehängt
        static string GetUniqueName(string Dir, string Name)
        {
            string FullName = Path.Combine(Dir, Name);
            for (int i = 1; File.Exists(FullName); i++)
                FullName = Path.Combine(Dir, Path.GetFileNameWithoutExtension(Name) + "_" + i + Path.GetExtension(Name));
            return FullName;
        }

        // schlichtes Foto: 640x480 grau mit Datum und Uhrzeit
        static SKBitmap CreateGreyPicture()
        {
            var Bitmap = new SKBitmap(640, 480);
            using (var Canvas = new SKCanvas(Bitmap))
            using (var Paint = new SKPaint { Color = SKColors.White, TextSize = 32, IsAntialias = true })
            {
                Canvas.Clear(SKColors.Gray);
                Canvas.DrawText(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"), 40, 250, Paint);
            }
            return Bitmap;
        }
    }
}
