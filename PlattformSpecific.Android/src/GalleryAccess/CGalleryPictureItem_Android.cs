using System;
using System.IO;
using Acr.IO;
using ObbeNex.GalleryAccess;
using SkiaSharp;

namespace PlattformSpecific.Android.GalleryAccess
{
    /// <summary>
    /// Ein Bild der Geräte-Galerie (Name und Datum wie bei CGalleryPictureItem_DirectFile, m_Name ist der volle Pfad);
    /// wird bei der Übernahme kopiert (WriteTo), das Vorschaubild ist eine verkleinerte JPEG-Fassung.
    /// </summary>
    public class CGalleryPictureItem_Android : CGalleryPictureItem_DirectFile
    {
        public const int ThumbnailGroesse = 128;

        public CGalleryPictureItem_Android(IFile _File) : base(_File)
        {
        }

        // ein Bild der Galerie ist keine lokale Datei der App
        public override bool IsAlreadyLokalFile(out string FullName)
        {
            FullName = null;
            return false;
        }

        public override bool WriteTo(Stream outstream)
        {
            try
            {
                using (var stream = File.OpenRead(m_Name))
                    stream.CopyTo(outstream);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Längere Seite auf ThumbnailGroesse verkleinert (kleinere Bilder bleiben in ihrer Größe); null, wenn das
        /// Bild nicht lesbar ist.
        /// </summary>
        protected override byte[] GetThumbnailData()
        {
            using (var bitmap = SKBitmap.Decode(m_Name))
            {
                if (bitmap == null)
                    return null;
                double Faktor = Math.Min(1.0, (double)ThumbnailGroesse / Math.Max(bitmap.Width, bitmap.Height));
                var info = new SKImageInfo(Math.Max(1, (int)Math.Round(bitmap.Width * Faktor)), Math.Max(1, (int)Math.Round(bitmap.Height * Faktor)));
                using (var thumbnail = bitmap.Resize(info, SKFilterQuality.Medium))
                using (var image = SKImage.FromBitmap(thumbnail))
                using (var data = image.Encode(SKEncodedImageFormat.Jpeg, 80))
                    return data.ToArray();
            }
        }
    }
}
