/*
 * Shows a set of preview images as a selectable grid drawn with SkiaSharp and reports taps on an
 * image. The dialog creates its canvas lazily and supplies each image stream through OpenStream.
 * The canvas's paint handler rebuilds the item list whenever the surface size changes, then loads
 * all images on a background task. That task also picks the column count that shows the most image
 * area and assigns each item its cell. A generation counter lets results from an outdated size be
 * dropped, and a main-thread callback marks the images loaded and repaints. Each paint draws the
 * images inset in their cells, and a tap selects every item whose last drawn rectangle contains
 * the touch point.
 */
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.Gestures;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenbeVan.Dialoge
{
    public abstract class CAuswahlDialogCanvas : SKCanvasViewWithTouch
    {
        protected List<CAuswahlDialogDrawRect> m_DrawRectArray = new List<CAuswahlDialogDrawRect>();
        /// <summary>
        /// Source of the image streams; OpenStream on it is called from the background loading
        /// task, not the UI thread.
        /// </summary>
        CAuswahlDialogAnhandPolygonVorschau m_ParentDialog;
        /// <summary>
        /// Surface size of the last paint; a change triggers a new item list and a reload.
        /// </summary>
        int m_LastDrawWidth;
        int m_LastDrawHeight;
        protected abstract void InitDrawRectArray();

        private enum T_UpdateDataStatus
        {
            NoImages,
            LoadingImages,
            LoadedImages,
        }
        /// <summary>
        /// NoImages starts a load on the next paint, LoadingImages keeps later paints from starting
        /// another, LoadedImages means the cells and images are ready.
        /// </summary>
        T_UpdateDataStatus m_UpdateDataStatus;
        /// <summary>
        /// Increased on each size change; a load whose captured value no longer matches discards
        /// its layout and does not mark the images loaded.
        /// </summary>
        volatile int m_LoadGeneration;
        public CAuswahlDialogCanvas(CAuswahlDialogAnhandPolygonVorschau ParentDialog)
        {
            m_ParentDialog = ParentDialog;
            // Turns off pinch/pan, move and rotate handling so touches are handled as selection
            // taps.
            m_bSupportPinchPan = false;
            m_bSupportMove = false;
            m_bSupportRotate = false;
            this.HorizontalOptions = LayoutOptions.FillAndExpand;
            this.VerticalOptions = LayoutOptions.FillAndExpand;
            this.PaintSurface += SkiaCtrl_PaintSurface;
        }
        /// <summary>
        /// The lock serializes image creation, which matters when a resize starts a new load while
        /// an older task is still running.
        /// </summary>
        SKImage CreateSKImage(CAuswahlDialogDrawRect Cur, out string Fehlermeldung)
        {
            lock (this)
            {
                using (Stream pFile = m_ParentDialog.OpenStream(Cur))
                {
                    // A null stream gives the error text "Kein Bild" and no image, which the paint
                    // handler then draws as text.
                    if (pFile == null)
                    {
                        Fehlermeldung = "Kein Bild";
                        if (string.IsNullOrEmpty(Fehlermeldung))
                            Fehlermeldung = " ";
                        return null;
                    }
                    else
                    {
                        SKSizeI sizeOrg;
                        return ImageWithZoom.CreateSKImage(pFile, out Fehlermeldung, out sizeOrg);
                    }
                }
            }
        }
        protected abstract void OnSelect(CAuswahlDialogDrawRect _Cur);
        protected virtual SKPaint GetSKPaintImage(CAuswahlDialogDrawRect _Cur)
        {
            return null;
        }

        protected virtual void SkiaCtrl_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKCanvas canvas = args.Surface.Canvas;
            canvas.Clear(MFColors.m_ColorWindowBackground.ToSKColor());
            // A new size invalidates all cells, so the items are rebuilt and the load starts again
            // under a new generation.
            if (info.Width != m_LastDrawWidth || info.Height != m_LastDrawHeight)
            {
                InitDrawRectArray();
                m_UpdateDataStatus = T_UpdateDataStatus.NoImages;
                m_LoadGeneration++;
                m_LastDrawWidth = info.Width;
                m_LastDrawHeight = info.Height;
            }
            switch (m_UpdateDataStatus)
            {
                case T_UpdateDataStatus.NoImages:
                    {
                        // Set before starting the task so repaints during loading fall through the
                        // switch without starting a second load.
                        m_UpdateDataStatus = T_UpdateDataStatus.LoadingImages;
                        int generation = m_LoadGeneration;
                        // A copy, so the task works on a fixed list even if m_DrawRectArray is
                        // rebuilt by a later resize.
                        var drawRects = new List<CAuswahlDialogDrawRect>(m_DrawRectArray);
                        Task.Run(() =>
                        {
                            foreach (var Cur in drawRects)
                            {
                                string sError;
                                SKImage image = CreateSKImage(Cur, out sError);
                                Cur.SetData(sError, image);
                            }

                            int anz = drawRects.Count;
                            int bestColCount = anz;
                            double bestFlaeche = 0;
                            // Tries every column count from one column per item down to 1 and adds
                            // up the fitted area of all loaded images in cells of that size. A
                            // count replaces the best one unless its area is strictly smaller, so
                            // on a tie the smaller column count wins; while no image has loaded,
                            // bestFlaeche stays 0 and the loop ends at 1 column.
                            for (int iColCount = anz; iColCount >= 1; iColCount--)
                            {
                                // Rows round up: 5 items in 2 columns give 5 / 2 = 2, and 2 * 2 <
                                // 5 raises it to 3.
                                int RowCount = drawRects.Count / iColCount;
                                if (RowCount * iColCount < drawRects.Count)
                                    RowCount++;
                                // Integer division before the float conversion: a width of 1000
                                // over 3 columns gives w = 333.
                                float w = info.Width / iColCount;
                                float h = info.Height / RowCount;
                                double flaeche = 0;
                                foreach (var Cur in drawRects)
                                {
                                    string sError;
                                    SKImage image;
                                    Cur.GetData(out sError, out image);
                                    if (image == null)
                                        continue;
                                    SKRect r = ImageWithZoom.GetKorrektRect(new SKSize(image.Width, image.Height), new SKRect(0, 0, w, h));
                                    flaeche += r.Width * r.Height;
                                }
                                if (bestFlaeche > 0 && flaeche < bestFlaeche)
                                    continue;
                                bestFlaeche = flaeche;
                                bestColCount = iColCount;
                            }
                            anz = bestColCount;
                            // A resize during loading makes this layout stale, so it is dropped
                            // and the newer load takes over.
                            if (generation != m_LoadGeneration)
                                return;
                            {
                                int RowCount = drawRects.Count / anz;
                                if (RowCount * anz < drawRects.Count)
                                    RowCount++;
                                float w = info.Width / anz;
                                float h = info.Height / RowCount;
                                for (int iCol = 0; iCol < anz; iCol++)
                                    for (int iRow = 0; iRow < RowCount; iRow++)
                                    {
                                        // Items fill the grid row by row; with 3 columns, item 4
                                        // lands in row 1, column 1. Cells past the last item stay
                                        // empty.
                                        int iIndex = iRow * anz + iCol;
                                        if (iIndex >= 0 && iIndex < drawRects.Count)
                                        {
                                            drawRects[iIndex].m_DrawRect = new SKRect(iCol * w, iRow * h, (iCol + 1) * w, (iRow + 1) * h);
                                        }
                                    }
                            }
                            // Status and repaint are changed on the main thread, and only if no
                            // resize happened in the meantime.
                            Device.BeginInvokeOnMainThread(() => 
                            {
                                if (generation == m_LoadGeneration)
                                {
                                    m_UpdateDataStatus = T_UpdateDataStatus.LoadedImages;
                                    InvalidateSurface();
                                }
                            } );
                        }
                        );
                    }
                    break;
            }

            // Text size scales with the surface height, 1/50 of it.
            float FontSize = info.Height / 50f;
            SKPaint paintNormal = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = MFColors.m_ColorForeground.ToSKColor(),
                TextSize = FontSize,
                IsAntialias = true
            };
            SKPaint paintLine = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                StrokeCap = SKStrokeCap.Round,
                StrokeJoin = SKStrokeJoin.Round,
                StrokeWidth = (float)(8 * COSDesignHelper.m_Density)
            };
            foreach (var Cur in m_DrawRectArray)
            {
                SKImage image;
                string sError;
                Cur.GetData(out sError, out image);
                // Error or loading texts are all drawn at the top-left corner, not inside the
                // item's cell.
                if (sError != null || image == null)
                {
                    if (sError != null)
                    {
                        canvas.DrawText(sError, 0, FontSize, paintNormal);
                    }
                    else if (image == null)
                    {
                        canvas.DrawText("Lade Bild", 0, FontSize, paintNormal);
                    }
                }
                else
                {
                    SKPaint paint = GetSKPaintImage(Cur);
                    SKRect r = Cur.m_DrawRect;
                    // Negative inflation shrinks each side by 1/20 of the cell size, leaving a
                    // margin of 10 % of the width and height.
                    r.Inflate(-Cur.m_DrawRect.Width / 20, -Cur.m_DrawRect.Height / 20);
                    Cur.m_LastDrawRect = ImageWithZoom.GetKorrektRect(new SKSize(image.Width, image.Height), r);
                    // Shifts the fitted image by half the difference between the full cell and the
                    // fitted size; the result is also the area used for hit testing and the frame.
                    Cur.m_LastDrawRect.Offset((Cur.m_DrawRect.Width - Cur.m_LastDrawRect.Width) / 2, (Cur.m_DrawRect.Height - Cur.m_LastDrawRect.Height) / 2);
                    canvas.DrawImage(image, Cur.m_LastDrawRect, paint);
                    Cur.OnDrawZusatz(canvas, Cur.m_LastDrawRect);
                }
                // The frame is blue for selected items and gray otherwise, drawn around
                // m_LastDrawRect even when no image was drawn in this paint.
                paintLine.Color = Cur.m_bSelected ? MFColors.m_MFBlau.ToSKColor() : MFColors.m_GetGrayColor.ToSKColor();
                canvas.DrawRect(Cur.m_LastDrawRect, paintLine);
            }
        }
        /// <summary>
        /// Tests the tap against the rectangles of the last paint, so an item not yet drawn with an
        /// image cannot be selected; every item containing the point gets OnSelect.
        /// </summary>
        protected override void OnNewTouchAction_Select_Done(Xamarin.Forms.Point Location)
        {
            for (int i = 0; i < m_DrawRectArray.Count; i++)
            {
                var Cur = m_DrawRectArray[i];
                if (Cur.m_LastDrawRect.Contains((float)Location.X, (float)Location.Y))
                    OnSelect(Cur);
            }
        }
    }
    public abstract class CAuswahlDialogAnhandPolygonVorschau : CDialogBaseCtrl
    {
        protected abstract CAuswahlDialogCanvas CreateCanvas();
        CAuswahlDialogCanvas m_Canvas;
        public abstract Stream OpenStream(CAuswahlDialogDrawRect Cur);

        /// <summary>
        /// Creates and adds the canvas only on the first call, so later calls reuse the same
        /// canvas.
        /// </summary>
        public override View GetMainView()
        {
            if (m_Canvas == null)
            {
                Add(m_Canvas = CreateCanvas());
            }
            return base.GetMainView();
        }
        /// <summary>
        /// Needs GetMainView to have run first, since m_Canvas is null until then.
        /// </summary>
        public override void OnShow()
        {
            m_Canvas.AddTouchEffekt();
        }
        public CAuswahlDialogAnhandPolygonVorschau(string _Title) : base(_Title, false)
        {
        }
    }
}
