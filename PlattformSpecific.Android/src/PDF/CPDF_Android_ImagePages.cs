/*
 * Turns the pages of a local PDF file into PNG image streams with Android's PdfRenderer. Open
 * creates the renderer and must run first: until it succeeds, GetPageCount returns 0 and
 * GetImageStream returns null. A page render fits the page's aspect ratio into the requested box,
 * caps the size, and allocates a white bitmap. If allocation fails, the bitmap is shrunk and
 * retried. The page is drawn into it and compressed into a rewound MemoryStream, which the caller
 * then owns.
 */
using Android.Graphics.Pdf;
using System;
using System.IO;
using System.Threading.Tasks;
using Java.IO;
using Android.OS;
using Android.Graphics;
using PlattformSpecific.Android;
using PlattformSpecific.PDF;

namespace PlattformSpecific.Android.PDF
{
    class CPDF_Android_ImagePages : IPDF_ImagePages
    {
        //https://docs.microsoft.com/en-us/xamarin/the-cross-platform-app/guides/camera-and-media/pdf-display
        string m_Filename;
        /// <summary>
        /// Stays null until Open succeeds; every other member checks it or depends on it.
        /// </summary>
        PdfRenderer m_PdfRenderer;
        public uint GetPageCount()
        {
            // Falls back to 0 when no file is open, and negative counts are clamped, so the uint
            // cast never wraps.
            int iPageCount = m_PdfRenderer?.PageCount ?? 0;
            if (iPageCount < 0)
                iPageCount = 0;
            return (uint)iPageCount;
        }

        /// <summary>
        /// Completes synchronously. Any failure to open or parse the file yields false and leaves
        /// the previous renderer in place.
        /// </summary>
        public Task<bool> Open(string Filename)
        {
            m_Filename = Filename;
            //oder geht auch https://developer.xamarin.com/api/type/Android.Net.Uri/
            try
            {
                var file = new Java.IO.File(Filename);
                // The renderer needs a seekable file descriptor, so the path is opened read-only
                // through ParcelFileDescriptor.
                m_PdfRenderer = new PdfRenderer(ParcelFileDescriptor.Open(file, ParcelFileMode.ReadOnly));
            }
            catch (System.Exception)
            {
                return Task.FromResult(false);
            }
            return Task.FromResult(true);
        }
        /// <summary>
        /// Fits a page of size cxSoll x cySoll into cxMax x cyMax while keeping its aspect ratio.
        /// Example: a 600x800 page in 300x300 gives a factor of 0.75, so the result is 225x300. An
        /// 800x600 page first gives 400x300; because 400 exceeds 300, both sides are scaled by 0.75
        /// to 300x225. A zero page side returns the full box unchanged.
        /// </summary>
        public static void GetKorrektSize(double cxSoll, double cySoll,
           double cxMax, double cyMax,
           out double cxResult, out double cyResult)
        {
            cxResult = cxMax;
            cyResult = cyMax;
            if (cxSoll == 0 || cySoll == 0)
                return;

            double Faktor = cxSoll / cySoll;
            cyResult = cyMax;
            cxResult = cyMax * Faktor;

            if (cxResult > cxMax)
            {
                Faktor = cxMax / cxResult;
                cxResult = cxResult * Faktor;
                cyResult = cyResult * Faktor;
            }
        }

        //wegen Fehler auf Samsung: it kann sein, das in seltenen Fällen wg. Speichermangel die aktuelle Seite nicht gerendert wird und nur weiß ausgegeben wird.
        public System.IO.Stream GetImageStream(uint Page, double MaxAusgabeWidth, double MaxAusgabeHeight)
        {
            if (m_PdfRenderer == null)
                return null;

            // PdfRenderer allows only one page open at a time, so the page must be closed before
            // the next call opens another.
            using (PdfRenderer.Page currentPage = m_PdfRenderer.OpenPage((int)Page))
            {
                try
                {
                    return GetImageStream(currentPage, MaxAusgabeWidth, MaxAusgabeHeight);
                }
                finally
                {
                    currentPage.Close();    //geht nicht weiter, falls eine Fehlerausnahme 
                }
            }
        }

        /// <summary>
        /// Retries allocation with both sides divided by 1.5 each time, for example 3000x2000, then
        /// 2000x1333, and so on. The shrunk size is written back through the refs so the caller
        /// sees the size actually used. It returns null once a side has dropped below 10 and
        /// allocation still fails. Each side is at least 10 pixels.
        /// </summary>
        public Bitmap CreateRenderBitmap(ref double RenderWidth, ref double RenderHeight)
        {
            while (true)
                try
                {
                    var renderBitmap = Bitmap.CreateBitmap((int)Math.Max(10, RenderWidth), (int)Math.Max(10, RenderHeight), Bitmap.Config.Argb8888);
                    // A new bitmap is transparent, and PdfRenderer does not paint a page
                    // background, so it is filled white first.
                    renderBitmap.EraseColor((int)Color.White);
                    return renderBitmap;
                }
                catch (Exception e )
                {
                    //Bei Samsung Smartphones kann es sein, das nur weisse Bilder entstehen, wenn zu viel Speicher beschafft wird.
                    if (RenderWidth < 10 || RenderHeight < 10)
                        return null;
                    RenderWidth = RenderWidth / 1.5;
                    RenderHeight = RenderHeight / 1.5;
                    //auf zum nächsten Versuch
                }
        }

        public Stream GetImageStream(PdfRenderer.Page CurrentPage, double MaxAusgabeWidth, double MaxAusgabeHeight)
        {
            // The page size is fitted into the output box, then capped, before any memory is
            // allocated.
            PlattformSpecific.Shared.CCommonShared.GetKorrektSize(CurrentPage.Width, CurrentPage.Height, MaxAusgabeWidth, MaxAusgabeHeight, out double cx, out double cy);
            PlattformSpecific.Shared.CCommonShared.ReduceSizeForMaximumPDFOutput(ref  cx, ref cy);

            using (var renderBitmap = CreateRenderBitmap(ref cx, ref cy))
            {
                if (renderBitmap == null)
                    return null;
                try
                {
                    // With a null clip rectangle and a null transform, the page is scaled to fill
                    // the whole bitmap.
                    CurrentPage.Render(renderBitmap, null, null, PdfRenderMode.ForDisplay);

                    var stream = new MemoryStream();
                    renderBitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);                              //JPEG nur bei schwarzweiss oder Fotos machen, ansonsten puren Text lieber als PNG zum Erhalt der Schärfe
                    // Rewinds the stream so the caller reads from the first PNG byte rather than
                    // from the end.
                    stream.Seek(0, SeekOrigin.Begin);
                    return stream;
                }
                finally
                {
                    renderBitmap.Dispose();
                }
            }
        }
    }
}
