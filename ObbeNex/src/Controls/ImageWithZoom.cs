/*
 * Shows one image from a parent page on a SkiaSharp canvas, scaled to fit, then zoomed and panned,
 * and lets the user draw freehand strokes over it. Painting reads the cached result through
 * GetData. If nothing is cached yet, painting starts a background task that waits for a semaphore
 * shared by every instance, decodes the parent's stream, stores the result with SetData and
 * invalidates the surface again on the main thread. Pan offsets are kept in Xamarin units, while
 * the draw rectangle is worked out in canvas pixels. Strokes are stored as points relative to the
 * drawn image (0..1), so they follow zoom and pan, and static helpers can burn them into a Base64
 * JPEG export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ObbeNex.Base;
using ObbeNex.Gestures;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using static Xamarin.Forms.Device;

namespace ObbeNex.Controls
{
    public class ImageWithZoom : SKCanvasViewWithTouch
    {
        /// <summary>
        /// Maps a point given relative to an image (0..1 on each axis) to pixel coordinates. This
        /// lets the same DrawPath code place strokes either on the zoomed screen rectangle or on a
        /// full export bitmap.
        /// </summary>
        delegate SKPoint T_ConvertFromPixel_RelToImageFct(SKPoint pt);
        /// <summary>
        /// Pan offset in Xamarin units, not canvas pixels; CalcDrawRectInSkiaCoords converts it
        /// with XamarinPointToSkiaPoint, and ClampTranslation limits it on every paint.
        /// </summary>
        public double m_TranslationX;
        public double m_TranslationY;
        /// <summary>
        /// Set only by ActivatePreviewMode; when true and the canvas exceeds 320x240 pixels,
        /// RecalcCurrentImageNow decodes to a reduced size.
        /// </summary>
        bool m_bPreviewMode;

        /// <summary>
        /// This field and _Image are read and written only under _lock. When both are null, the
        /// image counts as not computed and the next paint starts a recalc.
        /// </summary>
        private string _Fehlermeldung;
        private SKImage _Image;
        private object _lock = new object();
        /// <summary>
        /// Finished strokes with image-relative points; the paint handler enumerates this list
        /// while holding a lock on the list itself.
        /// </summary>
        public List<CDrawingObjectPath> completedPaths = new List<CDrawingObjectPath>();
        IPageShowImages m_Parent;
        /// <summary>
        /// Multiplier on the fit-to-canvas size; SetScale keeps it at 1 or more, while the
        /// double-click and pinch-cancel handlers assign it directly.
        /// </summary>
        public double m_CurrentZoom = 1;

        /// <summary>
        /// Label supplied by the parent whose height sets the text size; the factor below (0.8)
        /// scales that height.
        /// </summary>
        Xamarin.Forms.View m_XamarinFormsViewForDPI;
        double m_XamarinFormsViewForDPI_UmrechnungsFaktorHoehe;
        /// <summary>
        /// Canvas size in pixels from the most recent PaintSurface; zero until the first paint, and
        /// every pixel/unit conversion depends on it.
        /// </summary>
        double m_SkiaDrawWidth;
        double m_SkiaDrawHeight;

        /// <summary>
        /// Recomputed on each paint; it also sets the on-screen stroke width (divided by 7, minimum
        /// 2) and the width of the overshoot bar.
        /// </summary>
        public float m_FontSizeInPixel;
        public bool m_bFlag;

        public Color m_CurrentColor = Color.Blue;

        /// <summary>
        /// Goes through GetData so that every read of the cached image takes the lock.
        /// </summary>
        protected SKImage m_Image
        {
            get
            {
                GetData(out string a, out SKImage b);
                return b;
            }
        }

        /// <summary>
        /// Shown when the parent returns no stream; CreateSKImage replaces an empty value with a
        /// space so the message stays non-empty and painting does not start another load.
        /// </summary>
        public string m_TextKeineDaten = "Keine Daten";
        /// <summary>
        /// Counts recalcs in progress across all instances; it is changed only through Interlocked.
        /// </summary>
        private static long RunningTasks = 0;
        /// <summary>
        /// A count of one, shared by all instances: only one image decode runs at a time across the
        /// process.
        /// </summary>
        private static Semaphore semaphoreObject = new Semaphore(1, 1);
        /// <summary>
        /// Set by CancelImageLoading; while it is set, a recalc waiting for the semaphore takes the
        /// cancel branch instead of decoding.
        /// </summary>
        private readonly ManualResetEvent m_EventCancelImageLoading = new ManualResetEvent(false);
        /// <summary>
        /// Pixel size of the encoded image before orientation or resizing; written only after a
        /// successful load.
        /// </summary>
        public SKSizeI m_OriginalGroesse = new SKSizeI(0, 0);
        public Color m_BkColor = MFColors.m_ColorWindowBackground;

        public ImageWithZoom(IPageShowImages _Parent)
        {
            CActiveImageWithZoomTasks.Register(this);

            SetParent(_Parent);

            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.FillAndExpand;
            Margin = new Thickness(5, 5, 5, 5);

            // All drawing happens in SkiaCtrl_PaintSurface, including the lazy start of image
            // loading.
            PaintSurface += SkiaCtrl_PaintSurface;
        }

        /// <summary>
        /// Copies both fields under one lock, so the caller gets a message and an image that belong
        /// to the same result.
        /// </summary>
        public void GetData(out string Fehlermeldung, out SKImage Image)
        {
            // Ergebnis der letzten Berechnung auslesen => _Fehlermeldung, _Image
            lock (_lock)
            {
                Fehlermeldung = _Fehlermeldung;
                Image = _Image;
            }
        }

        /// <summary>
        /// SetData(null, null) has the same effect as ClearImage: the next paint starts a new load.
        /// </summary>
        public void SetData(string Fehlermeldung, SKImage Image)
        {
            lock (_lock)
            {
                _Fehlermeldung = Fehlermeldung;
                _Image = Image;
            }
        }

        public void ClearImage()
        {
            lock (_lock)
            {
                _Fehlermeldung = null;
                _Image = null;
            }
        }

        /// <summary>
        /// The null-conditional lets a null parent leave the label null; painting then falls back
        /// to a font size of a twentieth of the canvas.
        /// </summary>
        protected void SetParent(IPageShowImages _Parent)
        {
            m_Parent = _Parent;
            m_XamarinFormsViewForDPI = m_Parent?.GetUeberschriftLabel();
            m_XamarinFormsViewForDPI_UmrechnungsFaktorHoehe = 0.8;
        }

        /// <summary>
        /// Returns a bitmap scaled to fit RenderSize (if given) with the aspect ratio kept, and
        /// rotated to match the encoded origin. Only BottomRight, RightTop and LeftBottom are
        /// rotated; other origins are drawn unrotated. Example: a 4000x3000 bitmap with RenderSize
        /// 320x240 gives a fit of 320x240, so a RightTop origin yields a 240x320 result. Without
        /// RenderSize and with an unhandled origin, the input bitmap itself is returned.
        /// </summary>
        static SKBitmap HandleOrientation(SKBitmap bitmap, SKEncodedOrigin orientation, SKSize? RenderSize)
        {
            int Width = bitmap.Width;
            int Height = bitmap.Height;

            if (RenderSize != null)
            {
                // Width and Height become the target size before rotation; DrawBitmap into this
                // rectangle scales the source to it.
                SKRect z = GetKorrektRect(new SKSize(bitmap.Width, bitmap.Height), new SKRect(0, 0, RenderSize.Value.Width, RenderSize.Value.Height));
                Width = (int)(0.5 + z.Width);
                Height = (int)(0.5 + z.Height);
            }

            switch (orientation)
            {
                case SKEncodedOrigin.BottomRight:
                    {
                        var rotatedBitmap = new SKBitmap(Width, Height);

                        using (var surface = new SKCanvas(rotatedBitmap))
                        {
                            // A 180-degree turn about the centre keeps the same size, so no
                            // translation is needed.
                            surface.RotateDegrees(180, Width / 2, Height / 2);
                            surface.DrawBitmap(bitmap, new SKRect(0, 0, Width, Height));
                        }

                        return rotatedBitmap;
                    }
                case SKEncodedOrigin.RightTop:
                    {
                        // A quarter turn swaps the sides. The canvas is shifted right by the new
                        // width and then turned 90 degrees clockwise, so the drawn rectangle lands
                        // inside the bitmap.
                        var rotatedBitmap = new SKBitmap(Height, Width);

                        using (var surface = new SKCanvas(rotatedBitmap))
                        {
                            surface.Translate(rotatedBitmap.Width, 0);
                            surface.RotateDegrees(90);
                            surface.DrawBitmap(bitmap, new SKRect(0, 0, Width, Height));
                        }

                        return rotatedBitmap;
                    }
                case SKEncodedOrigin.LeftBottom:
                    {
                        // Shifting down by the new height and then turning 270 degrees puts the
                        // rotated rectangle back into the visible area.
                        var rotatedBitmap = new SKBitmap(Height, Width);

                        using (var surface = new SKCanvas(rotatedBitmap))
                        {
                            surface.Translate(0, rotatedBitmap.Height);
                            surface.RotateDegrees(270);
                            surface.DrawBitmap(bitmap, new SKRect(0, 0, Width, Height));
                        }

                        return rotatedBitmap;
                    }
                default:
                    // Drawing into a new bitmap of the fitted size performs only the resize.
                    if (RenderSize != null)
                    {
                        var rotatedBitmap = new SKBitmap(Width, Height);
                        using (var surface = new SKCanvas(rotatedBitmap))
                        {
                            surface.DrawBitmap(bitmap, new SKRect(0, 0, Width, Height));
                        }
                        return rotatedBitmap;
                    }
                    return bitmap;
            }
        }

        /// <summary>
        /// Locks the instance, takes the stream from the parent and disposes it after decoding. On
        /// success it stores the original size and lets the parent post-process the image, which
        /// may replace it through the ref argument.
        /// </summary>
        SKImage CreateSKImage(out string Fehlermeldung, SKSize? RenderSize)
        {
            lock (this)
            {
                using (Stream bitmapStream = m_Parent.GetImage())
                {
                    if (bitmapStream == null)
                    {
                        Fehlermeldung = m_TextKeineDaten;
                        if (string.IsNullOrEmpty(Fehlermeldung))
                        {
                            Fehlermeldung = " ";
                        }
                        return null;
                    }

                    // Calls the static overload; its message (exception text or null) is passed
                    // through unchanged.
                    var Image = CreateSKImage(bitmapStream, out Fehlermeldung, out SKSizeI OriginalGroesse, RenderSize);

                    if (Image != null)
                    {
                        m_OriginalGroesse = OriginalGroesse;
                        m_Parent.PostProcessImage(ref Image);
                    }

                    return Image;
                }
            }
        }

        /// <summary>
        /// Reads the whole stream into SKData. When resizing or reorientation is needed, it
        /// decodes, transforms, re-encodes as JPEG at quality 90 and builds the image from that
        /// data; otherwise the image is built straight from the original encoded bytes. Any
        /// exception becomes the message and null is returned. A null stream returns null with a
        /// null message.
        /// </summary>
        public static SKImage CreateSKImage(Stream stream, out string Fehlermeldung, out SKSizeI OriginalGroesse, SKSize? RenderSize = null)
        {
            Fehlermeldung = null;
            OriginalGroesse = new SKSizeI(0, 0);
            if (stream == null)
            {
                return null;
            }

            try
            {
                using (SKData data = SKData.Create(stream))
                {
                    if (data == null) { return null; }
                    using (var codec = SKCodec.Create(data))
                    {
                        // The original size is taken from the codec before any resizing, so it
                        // reflects the stored pixel dimensions.
                        OriginalGroesse.Width = codec.Info.Width;
                        OriginalGroesse.Height = codec.Info.Height;

                        if (codec != null)
                        {
                            if (RenderSize != null || codec.EncodedOrigin != SKEncodedOrigin.Default)
                            {
                                using (var bitmap = SKBitmap.Decode(codec))
                                {
                                    using (var oriented = HandleOrientation(bitmap, codec.EncodedOrigin, RenderSize))
                                    using (var image = SKImage.FromBitmap(oriented))
                                    using (var encoded = image.Encode(SKEncodedImageFormat.Jpeg, 90))
                                    {
                                        return SKImage.FromEncodedData(encoded);
                                    }
                                }
                            }
                        }
                    }
                    return SKImage.FromEncodedData(data);
                }
            }
            catch (Exception e)
            {
                Fehlermeldung = e.Message;
            }
            return null;
        }

        /// <summary>
        /// Computes the largest size with the cxSoll:cySoll ratio that fits in cxMax x cyMax. It
        /// first fills the height, then shrinks both sides if the width overflows. Example: target
        /// 4x3 in 100x100 gives cx 133.3, which is too wide, so the factor 0.75 yields 100x75. A
        /// zero target side returns the maximum unchanged.
        /// </summary>
        public static void GetKorrektSize(double cxSoll, double cySoll, double cxMax, double cyMax, out double cxResult, out double cyResult)
        {
            cxResult = cxMax;
            cyResult = cyMax;
            if (cxSoll == 0 || cySoll == 0)
            {
                return;
            }

            // Das Seitenverhältnis nach dem Sollmaß korrigieren
            double fr = cxSoll / cySoll;
            cyResult = cyMax;
            cxResult = cyMax * fr;
            if (cxResult > cxMax)
            {
                fr = cxMax / cxResult;
                cxResult = cxResult * fr;
                cyResult = cyResult * fr;
            }
        }


        /// <summary>
        /// Fits the image's aspect ratio into the canvas size times the zoom, anchored at the
        /// origin, then offsets it by the pan converted to pixels. Example: canvas 1000x800, zoom
        /// 2, image 4000x3000 gives a 2000x1600 box; the width would be 2133, so both sides are
        /// scaled by 0.9376 to 2000x1500. Callers must ensure that m_Image is non-null.
        /// </summary>
        public SKRect CalcDrawRectInSkiaCoords()
        {
            double cxMax = GetSkiaMaxAusgabeWidth();
            double cyMax = GetSkiaMaxAusgabeHeight();

            SKRect rc = GetKorrektRect(new SKSize(m_Image.Width, m_Image.Height), new SKRect(0, 0, (float)cxMax, (float)cyMax));
            rc.Offset((float)XamarinPointToSkiaPoint(m_TranslationX), (float)XamarinPointToSkiaPoint(m_TranslationY));
            return rc;
        }

        /// <summary>
        /// ClampTranslation compares against the view's Width and Height, which are in Xamarin
        /// units, so the pixel rectangle is converted back here.
        /// </summary>
        private SKRect CalcDrawRectInXamarinCoords()
        {
            SKRect rc = CalcDrawRectInSkiaCoords();
            rc.Left = (float)SkiaPointToXamarinPoint(rc.Left);
            rc.Right = (float)SkiaPointToXamarinPoint(rc.Right);
            rc.Top = (float)SkiaPointToXamarinPoint(rc.Top);
            rc.Bottom = (float)SkiaPointToXamarinPoint(rc.Bottom);
            return rc;
        }

        SKPaint GetPaintText()
        {
            return new SKPaint()
            {
                Style = SKPaintStyle.Fill,
                Color = MFColors.m_ColorForeground.ToSKColor(),
                TextSize = m_FontSizeInPixel,
                IsAntialias = true
            };
        }

        /// <summary>
        /// Each relative point is mapped through the delegate; the first becomes a MoveTo and the
        /// rest become LineTo segments, drawn as one stroke with round caps and joins.
        /// </summary>
        static void DrawPath(SKCanvas canvas, CDrawingObjectPath Data, float LineWidth, T_ConvertFromPixel_RelToImageFct ConvertFromPixel_RelToImageFct)
        {
            // draw the line
            var pathPaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                StrokeCap = SKStrokeCap.Round,
                StrokeJoin = SKStrokeJoin.Round,
                Color = Data.m_Color.ToSKColor(),
                StrokeWidth = LineWidth
            };

            var path = new SKPath();

            foreach (var pt in Data.m_Points)
            {
                var pt1 = ConvertFromPixel_RelToImageFct(pt);
                if (path.PointCount == 0)
                {
                    path.MoveTo(pt1);
                }
                else
                {
                    path.LineTo(pt1);
                }
            }
            canvas.DrawPath(path, pathPaint);
        }
        /// <summary>
        /// Screen strokes map through the current draw rectangle, so they track zoom and pan. The
        /// width follows the text size, for example 42 px text gives a 6 px line.
        /// </summary>
        private void DrawPath(SKCanvas canvas, CDrawingObjectPath Data)
        {
            DrawPath(canvas, Data, Math.Max(2, m_FontSizeInPixel / 7), ConvertFromPixel_RelToDrawImage);
        }

        /// <summary>
        /// Runs on a thread-pool thread. In preview mode a large canvas limits decoding to at most
        /// 320x240, for example a 1080x1920 canvas gives RenderSize 320x240, and HandleOrientation
        /// then fits the image inside that box.
        /// </summary>
        void RecalcCurrentImageNow()
        {
            Interlocked.Increment(ref RunningTasks);

            // Exklusiver Zugriff - damit nur jeweils ein Thread, auf Skia zugreift - aber nicht im UI-Thread...
            string Fehlermeldung;
            SKSize? RenderSize = null;

            bool bImageZuGross = (m_SkiaDrawWidth > 320 || m_SkiaDrawHeight > 240);

            if (m_bPreviewMode && bImageZuGross)
            {
                RenderSize = new SKSize(Math.Min(320, (float)m_SkiaDrawWidth), Math.Min(240, (float)m_SkiaDrawHeight));
            }

            SKImage NewImage = null;
            bool b = false;
            try
            {
                // WaitAny returns 0 when the semaphore was acquired and 1 when the cancel event is
                // set; b is true only while this thread holds the semaphore, so the finally block
                // releases it only then.
                b = WaitHandle.WaitAny(new WaitHandle[] { semaphoreObject, m_EventCancelImageLoading }) == 0;
                if (b)
                {
                    NewImage = CreateSKImage(out Fehlermeldung, RenderSize);
                }
                else
                {
                    Fehlermeldung = "abgebrochen";
                }
            }
            catch (Exception e)
            {
                Fehlermeldung = e.Message;
            }
            finally
            {
                if (b) semaphoreObject.Release();
            }

            // The result is stored even after an error or a cancel; a non-null message stops
            // painting from starting another load and is shown as text.
            SetData(Fehlermeldung, NewImage);

            // InvalidateSurface has to run on the UI thread, and it triggers the repaint that
            // draws the new result.
            BeginInvokeOnMainThread(() =>
            {
                InvalidateSurface();
            }
            );
            Interlocked.Decrement(ref RunningTasks);
        }

        /// <summary>
        /// The returned task is ignored by the paint handler; other callers can await it.
        /// </summary>
        public Task StarteRecalcCurrentImageTask()
        {
            return Task.Run(() => 
            { 
                RecalcCurrentImageNow();
            }
            );
        }

        /// <summary>
        /// The canvas size is recorded first because the pixel conversions and the font size depend
        /// on it. With a label, the font size is 0.8 times the label height converted to pixels.
        /// Example: label 30 units high, view Height 400, canvas 1200 px gives a factor of 1/3, so
        /// 0.8*30*3 = 72 px.
        /// </summary>
        protected virtual void SkiaCtrl_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var canvas = args.Surface.Canvas;
            m_SkiaDrawWidth = info.Width;
            m_SkiaDrawHeight = info.Height;

            if (m_XamarinFormsViewForDPI != null)
            {
                double UeberschriftBoxHeigth = m_XamarinFormsViewForDPI.Height;
                double Faktor = Height / info.Height;
                m_FontSizeInPixel = (float)(m_XamarinFormsViewForDPI_UmrechnungsFaktorHoehe * UeberschriftBoxHeigth / Faktor);
            }
            else
            {
                // Integer division: a 1080x1920 canvas gives 54 px.
                m_FontSizeInPixel = Math.Min(info.Width / 20, info.Height / 20);
            }

            // When the parent handles the paint itself, nothing else is drawn, not even the
            // background.
            if (m_Parent.SpecialPaintCanvas(args, this))
            {
                return;
            }

            // Hintergrund löschen
            canvas.Clear(m_BkColor.ToSKColor());

            // wenn nichts berechnet, neu berechnen => Berechnung wird im Hintergrund gestart
            GetData(out string Fehlermeldung, out SKImage Image);
            // Only the state where both values are null starts a load; a stored message, even
            // "abgebrochen", prevents any further load until SetData or ClearImage resets it.
            if (Image == null && string.IsNullOrEmpty(Fehlermeldung))
            {
                StarteRecalcCurrentImageTask();
            }

            // A message takes precedence over the image. The text is drawn with its baseline at
            // one font height, so it sits at the top-left corner.
            if (Fehlermeldung != null || Image == null)
            {
                // etwas soll ausgegeben werden - falls Skia nicht fertig- den Wert aus cache anzeigen
                SKPaint paint = GetPaintText();
                if (Fehlermeldung != null)
                {
                    canvas.DrawText(Fehlermeldung, 0, m_FontSizeInPixel, paint);
                }
                else if (Image == null)
                {
                    canvas.DrawText(m_Parent.GetTextLadeBild(), 0, m_FontSizeInPixel, paint);
                }
                return;
            }

            // Must run before the draw rectangle is computed, because it changes the pan values
            // that the rectangle uses.
            T_OvershotX Restricted = ClampTranslation();

            SKRect SkiaDrawRect = CalcDrawRectInSkiaCoords();
            var paint1 = m_Parent.GetSKPaintForDrawImage();

            // Bild zeichnen
            canvas.DrawImage(Image, SkiaDrawRect, paint1);

            // Parent drawing comes after the image and before the strokes, so the strokes stay on
            // top.
            m_Parent.PostDrawImage(args, this);

            // ggf. aufgezeichnete Zeichnungen anzeigen
            lock (completedPaths)
            {
                foreach (var stroke in completedPaths)
                {
                    DrawPath(canvas, stroke);
                }
            }
            if (m_CurrentDrawingObjectPath != null)
            {
                DrawPath(canvas, m_CurrentDrawingObjectPath);
            }

            // A blue vertical bar at the left or right edge shows that the pan has passed more
            // than half of the allowed overshoot toward a neighbouring image.
            if (Restricted != T_OvershotX.None)
            {
                float fw = m_FontSizeInPixel / 2;

                var p1 = new SKPaint()
                {
                    Style = SKPaintStyle.Stroke,
                    Color = Color.Blue.ToSKColor(),
                    StrokeWidth = fw
                };

                float x = Restricted == T_OvershotX.Left ? 0 : (info.Width - p1.StrokeWidth);
                canvas.DrawLine(x, 0, x, info.Height, p1);
            }
        }

        /// <summary>
        /// Allows panning past an image edge by a tenth of the view width, but only on sides that
        /// have a neighbouring image. Example: three images at index 0 give left 0 and right
        /// Width/10.
        /// </summary>
        private void GetZusatzTranslationX(out double OvershotLeft, out double OvershotRight)
        {
            OvershotLeft = OvershotRight = 0;

            int ImageCnt = m_Parent.GetImageCount();
            double OvershotMax = Width / 10;

            if (ImageCnt > 1)
            {
                if (m_Parent.GetCurIndex() > 0)
                {
                    OvershotLeft = OvershotMax;
                }
                if (m_Parent.GetCurIndex() < ImageCnt - 1)
                {
                    OvershotRight = OvershotMax;
                }
            }
        }

        /// <summary>
        /// Uses the horizontal ratio for both axes. Example: a 1080 px canvas on a 360-unit view
        /// gives a factor of 3, so 10 units become 30 px.
        /// </summary>
        public double XamarinPointToSkiaPoint(double p)
        {
            double Faktor = m_SkiaDrawWidth / Width;
            return p * Faktor;
        }
        public double SkiaPointToXamarinPoint(double p)
        {
            double Faktor = m_SkiaDrawWidth / Width;
            return p / Faktor;
        }

        enum T_OvershotX
        {
            Left,
            None,
            Right
        }
        /// <summary>
        /// Limits X to [Min(0, Width - drawn width) - right overshoot, left overshoot] and Y to
        /// [Min(0, Height - drawn height), 0]. An image narrower than the view therefore stays at X
        /// 0 unless an overshoot allows more. Example: Width 360, drawn width 720, right overshoot
        /// 36 gives X within [-396, left]; below -378, Right is reported.
        /// </summary>
        T_OvershotX ClampTranslation()
        {
            if (m_Image == null)
            {
                return T_OvershotX.None;
            }

            // Die Werte m_TranslationX, m_TranslationY, müssen im Xamarin-Darstellungs-Format gespeichert werden
            // aber der CalcDrawRectIn liefert alle Werte im Skia-Format
            // daher müssen wir hier umrechnen!
            var DrawRect = CalcDrawRectInXamarinCoords();

            GetZusatzTranslationX(out double MaxOvershotScrollTranslationXLeft, out double MaxOvershotScrollTranslationXRight);

            double MaxScrollTranslationX = Math.Min(0, Width - DrawRect.Width);
            m_TranslationX = Math.Max(MaxScrollTranslationX - MaxOvershotScrollTranslationXRight, m_TranslationX);
            m_TranslationX = Math.Min(MaxOvershotScrollTranslationXLeft, m_TranslationX);
            double MaxScrollTranslationY = Math.Min(0, Height - DrawRect.Height);
            m_TranslationY = Math.Max(MaxScrollTranslationY, m_TranslationY);
            m_TranslationY = Math.Min(0, m_TranslationY);

            if (MaxOvershotScrollTranslationXRight > 0 && m_TranslationX < (MaxScrollTranslationX - MaxOvershotScrollTranslationXRight / 2))
            {
                return T_OvershotX.Right;
            }
            if (MaxOvershotScrollTranslationXLeft > 0 && m_TranslationX > MaxOvershotScrollTranslationXLeft / 2)
            {
                return T_OvershotX.Left;
            }

            return T_OvershotX.None;
        }

        /// <summary>
        /// The factor is relative: 1.5 at zoom 2 asks for zoom 3.
        /// </summary>
        public void SetScaleFaktor(double Faktor)
        {
            SetScale(Faktor * m_CurrentZoom);
        }

        /// <summary>
        /// The pan is scaled by the same ratio as the zoom, so the offset from the top-left corner
        /// grows with the image. Example: going from zoom 1 to zoom 2 with X -50 gives X -100.
        /// Values below 1 are raised to 1.
        /// </summary>
        public void SetScale(double NewScale)
        {
            // 20.3.2018 Buttons in CtrlShowImage haben die normale Breite, zoom svollte bei 100% beginnen ==> MinScale 1
            if (NewScale < 1)
            {
                NewScale = 1;
            }

            double Faktor = NewScale / m_CurrentZoom;

            m_TranslationX *= Faktor;
            m_TranslationY *= Faktor;
            m_CurrentZoom = NewScale;

            InvalidateSurface();
        }

        /// <summary>
        /// Resets the values without a repaint; Zuruecksetzen adds the repaint.
        /// </summary>
        public void ZuruecksetzenZoomUndTranslationsWerte()
        {
            m_TranslationX = 0;
            m_TranslationY = 0;
            m_CurrentZoom = 1;
        }
        public void Zuruecksetzen()
        {
            ZuruecksetzenZoomUndTranslationsWerte();
            InvalidateSurface();
        }

        /// <summary>
        /// The rectangle version of GetKorrektSize: the height is filled first, and the width is
        /// shrunk if it overflows, with the edges truncated to whole numbers. A zero size returns
        /// Rect unchanged. If the computed width truncates to zero, the early return gives that
        /// degenerate rectangle.
        /// </summary>
        public static SKRect GetKorrektRect(SKSize Size, SKRect Rect)
        {
            if (Size.Width == 0 || Size.Height == 0)
            {
                return Rect;
            }

            double fr = (double)Size.Width / Size.Height;
            SKRect Result = new SKRect();

            Result.Left = Rect.Left;
            Result.Top = Rect.Top;
            Result.Bottom = Rect.Top + Rect.Height;
            Result.Right = (float)(int)(Rect.Left + Rect.Height * fr);

            if (Result.Bottom == Result.Top || Result.Left == Result.Right)
            {
                return Result;
            }

            // Das Seitenverhältnis nach dem Sollmaß korrigieren
            if (Result.Width > Rect.Width)
            {
                // zuviel ==> Verkleinern
                fr = (double)Rect.Width / Result.Width;
                Result.Bottom = (float)(int)(Rect.Top + fr * Result.Height);
                Result.Right = (float)(int)(Rect.Left + fr * Result.Width);
            }

            return Result;
        }

        /// <summary>
        /// Clearing the cache and invalidating makes the next paint start a fresh load; the zoom
        /// and pan are reset only when requested.
        /// </summary>
        public void Reload(bool bEinpassen)
        {
            SetData(null, null);
            if (bEinpassen)
            {
                ZuruecksetzenZoomUndTranslationsWerte();
            }
            InvalidateSurface();
        }

        // wird von der Basisklasse (SKCanvasViewWithTouch) von außen aufgerufen bei Touch-Events
        // Wenn Screen kleine als Image, dann entspricht die Skiah der Xamarin-Größe
        public double GetSkiaMaxAusgabeWidth()
        {
            // The fit box grows with the zoom, so zoom 2 fits the image into twice the canvas
            // size.
            return m_CurrentZoom * m_SkiaDrawWidth;
        }
        public double GetSkiaMaxAusgabeHeight()
        {
            return m_CurrentZoom * m_SkiaDrawHeight;
        }

        /// <summary>
        /// The stroke in progress; null after Done or Cancel, and replaced on each new select.
        /// </summary>
        public CDrawingObjectPath m_CurrentDrawingObjectPath = new CDrawingObjectPath();

        /// <summary>
        /// Starts a new stroke in the current colour with its first point stored relative to the
        /// drawn image.
        /// </summary>
        protected override void OnNewTouchAction_Select_Enter(Point Location)
        {
            m_CurrentDrawingObjectPath = new CDrawingObjectPath();
            m_CurrentDrawingObjectPath.m_Color = m_CurrentColor;
            m_CurrentDrawingObjectPath.AddPoint(ConvertToPixel_RelToImage(Location));

            InvalidateSurface();
        }

        /// <summary>
        /// New points closer than 10 canvas pixels on both axes to the last stored point are
        /// skipped. The distance is measured on screen, so the spacing does not depend on image
        /// size or zoom.
        /// </summary>
        protected override void OnNewTouchAction_Moved(CSkiaTouchInformation Info)
        {
            if (m_CurrentDrawingObjectPath != null)
            {
                var pt1 = ConvertToPixel_RelToImage(Info.m_CurrentLocation);

                // doppelte Punkte beim gleichen Zoomfaktor vermeiden
                if (m_CurrentDrawingObjectPath.m_Points.Count > 0)
                {
                    var p1 = ConvertFromPixel_RelToDrawImage(pt1);
                    var p2 = ConvertFromPixel_RelToDrawImage(m_CurrentDrawingObjectPath.m_Points[m_CurrentDrawingObjectPath.m_Points.Count - 1]);
                    if (Math.Abs(p1.X - p2.X) < 10 && Math.Abs(p1.Y - p2.Y) < 10)
                    {
                        return;
                    }
                }

                m_CurrentDrawingObjectPath.AddPoint(pt1);
            }
            InvalidateSurface();
        }

        /// <summary>
        /// Discards the stroke in progress; completed strokes are kept.
        /// </summary>
        protected override void OnNewTouchAction_Move_Cancel()
        {
            m_CurrentDrawingObjectPath = null;
            InvalidateSurface();
        }

        // move abgeschlossen
        protected override void OnNewTouchAction_Move_Done()
        {
            // Moves the stroke into completedPaths and marks the parent as modified; nothing
            // happens if no stroke is in progress.
            if (m_CurrentDrawingObjectPath != null)
            {
                completedPaths.Add(m_CurrentDrawingObjectPath);
                m_CurrentDrawingObjectPath = null;

                InvalidateSurface();
                m_Parent.SetModified(true);
            }
        }
        public void ActivateFingerPaint()
        {
            AddTouchEffekt();
        }
        public bool IsFingerPaintActivated()
        {
            return HasTouchEffekt();
        }


        /// <summary>
        /// Maps a point to 0..1 within the current draw rectangle and clamps it, so touches outside
        /// the image land on its edge. Example: rectangle left 100 and width 800 give x 500 → 0.5.
        /// Without an image, the point is returned unchanged.
        /// </summary>
        public SKPoint ConvertToPixel_RelToImage(Point pt)
        {
            SKPoint ptResult = new SKPoint((float)pt.X, (float)pt.Y);

            if (m_Image != null && m_Image.Width > 0 && m_Image.Height > 0)
            {
                SKRect r = CalcDrawRectInSkiaCoords();
                if (r.Width > 0 && r.Height > 0)
                {
                    ptResult.X -= r.Left;
                    ptResult.X /= r.Width;

                    ptResult.Y -= r.Top;
                    ptResult.Y /= r.Height;

                    if (ptResult.X < 0)
                    {
                        ptResult.X = 0;
                    }
                    if (ptResult.Y < 0)
                    {
                        ptResult.Y = 0;
                    }
                    if (ptResult.X > 1)
                    {
                        ptResult.X = 1;
                    }
                    if (ptResult.Y > 1)
                    {
                        ptResult.Y = 1;
                    }
                }
            }

            return ptResult;
        }

        /// <summary>
        /// Multiplies the relative position by the pixel size of the cached image, which can be the
        /// reduced preview image rather than m_OriginalGroesse.
        /// </summary>
        public SKPoint TouchPointToImagePoint(Xamarin.Forms.Point pt)
        {
            SKPoint ptResult = ConvertToPixel_RelToImage(pt);
            if (m_Image != null && m_Image.Width > 0 && m_Image.Height > 0)
            {
                // Skia-Canvas-Ausmaß auf das Bild umrechnen
                ptResult.X *= m_Image.Width;
                ptResult.Y *= m_Image.Height;
            }

            return ptResult;
        }

        /// <summary>
        /// The inverse of TouchPointToImagePoint, without clamping.
        /// </summary>
        public SKPoint ImagePointToTouchPoint(SKPoint pt)
        {
            if (m_Image != null && m_Image.Width > 0 && m_Image.Height > 0)
            {
                pt.X /= m_Image.Width;
                pt.Y /= m_Image.Height;
                return ConvertFromPixel_RelToDrawImage(pt);
            }

            return pt;
        }


        /// <summary>
        /// The inverse of ConvertToPixel_RelToImage, without clamping: 0.5 on a rectangle with left
        /// 100 and width 800 gives 500.
        /// </summary>
        public SKPoint ConvertFromPixel_RelToDrawImage(SKPoint pt)
        {
            SKPoint ptResult = new SKPoint(pt.X, pt.Y);

            if (m_Image != null && m_Image.Width > 0 && m_Image.Height > 0)
            {
                SKRect r = CalcDrawRectInSkiaCoords();
                if (r.Width > 0 && r.Height > 0)
                {
                    // wird hier verwendet, um aus den relativen Koordinaten wieder eine absolute pixel-Koordinate im Display zu berechnen.
                    ptResult.X *= r.Width;
                    ptResult.X += r.Left;

                    ptResult.Y *= r.Height;
                    ptResult.Y += r.Top;
                }
            }

            return ptResult;
        }
        /// <summary>
        /// Undo step: discards the stroke in progress if there is one, otherwise the last completed
        /// stroke.
        /// </summary>
        public void ClearFingerPaint_Last()
        {
            if (m_CurrentDrawingObjectPath != null)
            {
                m_CurrentDrawingObjectPath = null;
            }
            else if (completedPaths.Count > 0)
            {
                completedPaths.RemoveAt(completedPaths.Count - 1);
            }

            InvalidateSurface();
        }
        public void ClearFingerPaint_All()
        {
            m_CurrentDrawingObjectPath = null;
            completedPaths.Clear();
            InvalidateSurface();
        }

        /// <summary>
        /// The export bitmap is drawn over completely, so relative points only need scaling by its
        /// size, with no offset.
        /// </summary>
        static SKPoint ConvertFromPixel_RelToExportImage(SKPoint pt, SKBitmap Bitmap)
        {
            SKPoint ptResult = new SKPoint(pt.X, pt.Y);

            if (Bitmap != null)
            {
                ptResult.X *= Bitmap.Width;
                ptResult.Y *= Bitmap.Height;
            }

            return ptResult;
        }
        /// <summary>
        /// Any failure, including opening the file, returns false with an empty string; the
        /// extension is always "jpg".
        /// </summary>
        public static bool GetImageMitMarkierungAsBase64(List<CDrawingObjectPath> Markierungen, string ImageFilename, out string strBase64, out string strExtension)
        {
            strBase64 = "";
            strExtension = "jpg";
            try
            {
                using (Stream stream = Acr.IO.FileSystem.Current.GetFile(ImageFilename).OpenRead())
                {
                    return GetImageMitMarkierungAsBase64(Markierungen, stream, out strBase64);
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Decodes at full size with orientation applied, draws every stroke at a fixed 4 px width,
        /// re-encodes as JPEG at quality 90 and returns it as Base64. The input stream is not
        /// disposed here.
        /// </summary>
        public static bool GetImageMitMarkierungAsBase64(List<CDrawingObjectPath> Markierungen, Stream inStream, out string strBase64)
        {
            strBase64 = "";
            try
            {
                // No RenderSize is given, so only the encoded orientation can cause a re-encode
                // during loading.
                var Image = CreateSKImage(inStream, out string Fehlermeldung, out SKSizeI OriginalGroesse, null);

                using (Image)
                {
                    if (Image == null)
                    {
                        return false;
                    }

                    using (var Bitmap = SKBitmap.FromImage(Image))
                    {
                        if (Bitmap == null) { return false; }

                        using (var canvas = new SKCanvas(Bitmap))
                        {
                            var F = new T_ConvertFromPixel_RelToImageFct((pt) =>
                            {
                                return ConvertFromPixel_RelToExportImage(pt, Bitmap);
                            });
                            foreach (var stroke in Markierungen)
                            {
                                // draw the line
                                DrawPath(canvas, stroke, 4, F);
                            }

                            // Image zurückspeichern
                            using (var outImage = SKImage.FromBitmap(Bitmap))
                            {
                                if (outImage == null) { return false; }

                                using (var Data = outImage.Encode(SKEncodedImageFormat.Jpeg, 90))
                                {
                                    if (Data == null) { return false; }
                                    strBase64 = Convert.ToBase64String(Data.ToArray());

                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
        public void CancelImageLoading()
        {
            m_EventCancelImageLoading.Set();
        }

        /// <summary>
        /// Affects only the next load; an image that is already cached is kept until Reload or
        /// ClearImage.
        /// </summary>
        public void ActivatePreviewMode()
        {
            m_bPreviewMode = true;
        }

        /// <summary>
        /// Resets the zoom and pan only when pinch/pan is supported, and returns false otherwise.
        /// </summary>
        protected override bool OnNewTouchAction_DblClick(Xamarin.Forms.Point Location)
        {
            if (m_bSupportPinchPan == false)
            {
                return false;
            }

            m_CurrentZoom = 1;
            m_TranslationX = 0;
            m_TranslationY = 0;
            InvalidateSurface();

            return true;
        }

        /// <summary>
        /// Snapshot taken at pinch start, used both as the base for gesture deltas and for
        /// restoring on cancel.
        /// </summary>
        Point m_StartTranslation;
        double m_StartZoom;

        protected override void OnNewTouchAction_PinchPan_Enter()
        {
            m_StartTranslation = new Point(m_TranslationX, m_TranslationY);
            m_StartZoom = m_CurrentZoom;


            base.OnNewTouchAction_PinchPan_Enter();
        }

        /// <summary>
        /// The zoom and pan are computed from the snapshot, not accumulated per event. The pan
        /// scaling done by SetScale is overwritten here by start plus delta.
        /// </summary>
        protected override void OnNewTouchAction_DoPinchPan(double dx, double dy, double zoom)
        {
            SetScale(m_StartZoom * zoom);

            m_TranslationX = m_StartTranslation.X + dx;
            m_TranslationY = m_StartTranslation.Y + dy;
            InvalidateSurface();
        }

        protected override void OnNewTouchAction_PinchPan_Done()
        {
            // The parent is told about the zoom only when the gesture ends, not on each move.
            m_Parent.OnZoomChanged();
            InvalidateSurface();
        }

        protected override void OnNewTouchAction_PinchPan_Cancel()
        {
            // Restores the values from the gesture start, bypassing SetScale and its lower bound.
            m_TranslationX = m_StartTranslation.X;
            m_TranslationY = m_StartTranslation.Y;
            m_CurrentZoom = m_StartZoom;
            InvalidateSurface();
        }
    }
}
