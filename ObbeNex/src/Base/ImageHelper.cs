/*
 * Reads the pixel size of a Base64-encoded image on a worker thread, letting the SkiaSharp codec
 * parse the image header instead of decoding the pixels.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using SkiaSharp;

namespace ObbeNex.Base
{
    public static class ImageHelper
    {
        /// <summary>
        /// Pixelgröße eines Bildes (JPEG/PNG als Base64) aus dem Dateikopf; null, wenn es nicht lesbar ist.
        /// </summary>
        public static Task<SKSize?> GetPictSizeFromBase64Async(string ImageBase64)
        {
            return Task.Run(() =>
            {
                try
                {
                    using (MemoryStream stream = MemoryStreamFromBase64.Create(ImageBase64))
                    using (SKCodec codec = SKCodec.Create(stream))
                    {
                        // Unrecognised image data gives null. A FormatException also ends as null,
                        // while any other exception faults the returned task.
                        if (codec == null)
                            return (SKSize?)null;
                        return new SKSize(codec.Info.Width, codec.Info.Height);
                    }
                }
                catch (FormatException)
                {
                    return null;
                }
            });
        }
    }
}
