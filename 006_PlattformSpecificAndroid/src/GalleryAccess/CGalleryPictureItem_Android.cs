using System;
using System.IO;
using PlattformSpecific.GalleryAccess;
using SkiaSharp;

namespace PlattformSpecific.Android.GalleryAccess
{
    /// <summary>
    /// Ein Bild der Geräte-Galerie; wird bei der Übernahme kopiert (WriteTo), das Vorschaubild
    /// ist eine verkleinerte JPEG-Fassung.
    /// </summary>
    public class CGalleryPictureItem_Android : CGalleryPictureItemBase
    {
        public const int ThumbnailGroesse = 128;

        FileInfo m_File;
        string m_KurzName;

        public CGalleryPictureItem_Android(FileInfo _File)
        {
            m_File = _File;
            m_Name = m_File.FullName;
            m_KurzName = m_File.Name;
            m_Date = m_File.LastWriteTime;
        }

        public override string GetNameShort()
        {
            return m_KurzName;
        }

        public override void SetNewNameShort(string NewShortName)
        {
            m_KurzName = NewShortName;
        }

        public override bool WriteTo(Stream outstream)
        {
            try
            {
                using (var stream = m_File.OpenRead())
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
            using (var bitmap = SKBitmap.Decode(m_File.FullName))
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
