// Stand-in for Mono.Android's Android.Graphics (Color, PorterDuff, TypefaceStyle, Bitmap over SkiaSharp, Rect,
// Matrix), Android.Graphics.Drawables.Drawable and Android.Graphics.Pdf.PdfRenderer. The renderer reads page count
// and page sizes from the PDF file itself; a rendered page is a blank white page (the phone's renderer draws it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Android.OS;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color
    {
        readonly uint m_Argb;

        public Color(int r, int g, int b, int a = 255) { m_Argb = (uint)((a & 255) << 24 | (r & 255) << 16 | (g & 255) << 8 | (b & 255)); }

        public byte A => (byte)(m_Argb >> 24);
        public byte R => (byte)(m_Argb >> 16);
        public byte G => (byte)(m_Argb >> 8);
        public byte B => (byte)m_Argb;
        public int ToArgb() => unchecked((int)m_Argb);
        public static implicit operator int(Color c) => c.ToArgb();

        public static Color White => new Color(255, 255, 255);
        public static Color Blue => new Color(0, 0, 255);
        public override string ToString() => "Color [A=" + A + ", R=" + R + ", G=" + G + ", B=" + B + "]";
    }

    public enum TypefaceStyle
    {
        BoldItalic = 3
    }

    public static class PorterDuff
    {
        public enum Mode
        {
            SrcIn = 5
        }
    }

    /// <summary>A clip rectangle; only passed on (as null) to PdfRenderer.Page.Render.</summary>
    public class Rect : Java.Lang.Object
    {
    }

    /// <summary>A transformation; only passed on (as null) to PdfRenderer.Page.Render.</summary>
    public class Matrix : Java.Lang.Object
    {
    }

    /// <summary>A bitmap in memory (SkiaSharp). As on the phone, one larger than 100 MB cannot be allocated.</summary>
    public sealed class Bitmap : Java.Lang.Object
    {
        const long MaxBytes = 100 * 1024 * 1024;

        public enum Config { Argb8888 }
        public enum CompressFormat { Png }

        internal SKBitmap m_Bitmap;
        Bitmap(SKBitmap bitmap) { m_Bitmap = bitmap; }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0)
                throw new ArgumentException("width and height must be > 0");
            if ((long)width * height * 4 > MaxBytes)
                throw new OutOfMemoryException("Failed to allocate a " + (long)width * height * 4 + " byte allocation");
            var bmp = new SKBitmap();
            if (!bmp.TryAllocPixels(new SKImageInfo(width, height, SKImageInfo.PlatformColorType, SKAlphaType.Premul)))
                throw new OutOfMemoryException("Failed to allocate a " + width + "x" + height + " bitmap");
            bmp.Erase(SKColors.Transparent);
            return new Bitmap(bmp);
        }

        public void EraseColor(int color) => m_Bitmap.Erase(new SKColor(unchecked((uint)color)));

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using (var image = SKImage.FromBitmap(m_Bitmap))
            using (var data = image.Encode(SKEncodedImageFormat.Png, quality))
            {
                if (data == null)
                    return false;
                data.SaveTo(stream);
                return true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            m_Bitmap?.Dispose();
            m_Bitmap = null;
            base.Dispose(disposing);
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Color? ColorFilterColor { get; private set; }
        public PorterDuff.Mode ColorFilterMode { get; private set; }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
            ColorFilterColor = color;
            ColorFilterMode = mode;
        }
    }
}

namespace Android.Graphics.Pdf
{
    public enum PdfRenderMode
    {
        ForDisplay = 1
    }

    /// <summary>Opens a PDF: pages are the objects with "/Type /Page", each sized by its /MediaBox (inherited from /Pages).</summary>
    public sealed class PdfRenderer : Java.Lang.Object
    {
        static readonly Regex s_Obj = new Regex(@"(\d+)\s+\d+\s+obj\b(.*?)\bendobj", RegexOptions.Singleline);
        static readonly Regex s_Page = new Regex(@"/Type\s*/Page(?![A-Za-z])");
        static readonly Regex s_Pages = new Regex(@"/Type\s*/Pages\b");
        static readonly Regex s_Box = new Regex(@"/MediaBox\s*\[\s*([-+\d.]+)\s+([-+\d.]+)\s+([-+\d.]+)\s+([-+\d.]+)\s*\]");

        readonly List<(int Width, int Height)> m_Pages = new List<(int, int)>();
        internal Page m_OpenPage;

        public PdfRenderer(ParcelFileDescriptor input)
        {
            var ms = new MemoryStream();
            input.Stream.Seek(0, SeekOrigin.Begin);
            input.Stream.CopyTo(ms);
            string text = Encoding.Latin1.GetString(ms.ToArray());
            if (!text.StartsWith("%PDF-"))
                throw new IOException("file not in PDF format or corrupted");

            (int, int)? inherited = null;
            var pages = new Dictionary<string, (int, int)?>();
            var order = new List<string>();
            // Only objects written as plain text are matched, so pages inside compressed object
            // streams are not counted, and pages follow the order their objects first appear in
            // the file, not the /Pages tree order that Android's renderer uses.
            foreach (Match m in s_Obj.Matches(text))
            {
                string body = m.Groups[2].Value;
                var box = s_Box.Match(body);
                (int, int)? size = box.Success ? ((int, int)?)Size(box) : null;
                // The first /Pages object with a MediaBox sizes every page that lacks its own,
                // whatever its real parent is; Android resolves each page's inherited box through
                // its own parent chain.
                if (s_Pages.IsMatch(body))
                    inherited ??= size;
                else if (s_Page.IsMatch(body))
                {
                    if (!pages.ContainsKey(m.Groups[1].Value))
                        order.Add(m.Groups[1].Value);
                    pages[m.Groups[1].Value] = size;     // a later update of the same object wins
                }
            }
            foreach (var nr in order)
                m_Pages.Add(pages[nr] ?? inherited ?? (612, 792));
        }

        static (int, int) Size(Match box)
        {
            double v(int i) => double.Parse(box.Groups[i].Value, System.Globalization.CultureInfo.InvariantCulture);
            return ((int)Math.Abs(v(3) - v(1)), (int)Math.Abs(v(4) - v(2)));
        }

        public int PageCount => m_Pages.Count;

        public Page OpenPage(int index)
        {
            if (m_OpenPage != null)
                throw new InvalidOperationException("Current page not closed");
            if (index < 0 || index >= m_Pages.Count)
                throw new ArgumentException("Invalid page index");
            return m_OpenPage = new Page(this, index, m_Pages[index].Width, m_Pages[index].Height);
        }

        public sealed class Page : Java.Lang.Object
        {
            PdfRenderer m_Renderer;

            internal Page(PdfRenderer renderer, int index, int width, int height) { m_Renderer = renderer; Index = index; Width = width; Height = height; }
            public int Index { get; }
            /// <summary>Size in points (1/72 inch).</summary>
            public int Width { get; }
            public int Height { get; }

            /// <summary>Renders the page into the bitmap: a blank white page.</summary>
            public void Render(global::Android.Graphics.Bitmap destination, global::Android.Graphics.Rect destClip, global::Android.Graphics.Matrix transform, PdfRenderMode renderMode)
            {
                // destClip, transform and renderMode are ignored and the whole bitmap turns white;
                // Android draws the page content clipped to destClip and, with a null transform,
                // scaled to fill the bitmap.
                if (m_Renderer == null)
                    throw new InvalidOperationException("Already closed");
                using (var canvas = new SKCanvas(destination.m_Bitmap))
                    canvas.Clear(SKColors.White);
            }

            public void Close()
            {
                if (m_Renderer == null)
                    throw new InvalidOperationException("Already closed");
                m_Renderer.m_OpenPage = null;
                m_Renderer = null;
            }
        }
    }
}
