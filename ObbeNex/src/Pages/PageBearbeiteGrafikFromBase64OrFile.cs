/*
 * Edits an image held either as Base64 JPEG text or as a file path, letting the user draw freehand
 * marks, erase them, crop and resize. Crop and resize decode the current image with SkiaSharp,
 * draw it into a new bitmap of the target size and store the result as JPEG text in
 * m_JpgGrafikBase64, which from then on takes precedence over the file in GetImage. On confirm,
 * OnUpdateData either merges the marks into the pixels or hands them, unmerged, to the subclass
 * through OnNewData. Cropping runs on a separate PageCropImage page. Its CropImageCanvas keeps the
 * selection as fractions of the image size, adjusted through eight drag handles, and returns it as
 * a pixel rectangle through a delegate to OnPictureCropped, which also moves the marks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ObbeNex.Base;
using ObbeNex.Controls;
using ObbeNex.DocView;
using ObbeNex.Gestures;
using ObbeNex.AlmeNo;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObbeNex.Pages
{
    /// <summary>
    /// Base for image edit pages; subclasses receive the finished image and marks only through
    /// OnNewData, called from the confirm path.
    /// </summary>
    public abstract class PageBearbeiteGrafikFromBase64OrFile : PageShowImages
    {
        /// <summary>
        /// Routes confirm to OnUpdateData and tracks the modified state; the SetModified override
        /// below forwards to it.
        /// </summary>
        readonly PageOkCancelHelper m_OkCancelHelper;
        /// <summary>
        /// After a crop or resize this holds the edited image, so later edits and GetImage work on
        /// it instead of on m_Filename.
        /// </summary>
        protected string m_JpgGrafikBase64;
        protected string m_Filename;
        /// <summary>
        /// Called once per confirm, either with merged Base64 and null paths, or with the stored
        /// Base64 and the live list of mark paths.
        /// </summary>
        protected abstract void OnNewData(string strBase64, string Filename, List<CDrawingObjectPath> completedPaths);
        /// <summary>
        /// When true and completed marks exist, confirm burns them into the image instead of
        /// passing them on as paths.
        /// </summary>
        public bool m_bIntegriereMarkierungGleichInBild = true;
        /// <summary>
        /// Either argument may be null or empty; GetImage decides which source is used.
        /// </summary>
        public PageBearbeiteGrafikFromBase64OrFile(string _JpgGrafikBase64, string _Filename = null) : base(null)
        {
            m_OkCancelHelper = new PageOkCancelHelper(this, new PageOkCancelHelper.T_OnUpdateDataFct(OnUpdateData));
            m_Image.m_bSupportMove = true;
            m_JpgGrafikBase64 = _JpgGrafikBase64;
            m_Filename = _Filename;
        }
        /// <summary>
        /// Returns a new stream on every call that the caller must dispose; Base64 wins over the
        /// file, and null comes back when neither is set.
        /// </summary>
        public override Stream GetImage()
        {
            if (!string.IsNullOrEmpty(m_JpgGrafikBase64))
            {
                return new System.IO.MemoryStream(Convert.FromBase64String(m_JpgGrafikBase64));
            }
            if (!string.IsNullOrEmpty(m_Filename))
            {
                return Acr.IO.FileSystem.Current.GetFile(m_Filename).OpenRead();
            }
            return null;
        }
        /// <summary>
        /// Virtual so subclasses can change the edit buttons; AddShortcutMenueEintraege adds them
        /// after the base entries.
        /// </summary>
        protected virtual void AddBearbeitenShortcutMenueEintraege()
        {
            AddShortcutImageButton("ic_choose_color.png", OnSelectColor);
            AddShortcutImageButton("ic_eraser.png", OnErase);
            AddShortcutImageButton("CropIconWhite.png", OnCrop);
            AddShortcutImageButton("ResizeWhite.png", OnResize);
        }
        protected override void AddShortcutMenueEintraege()
        {
            base.AddShortcutMenueEintraege();
            AddBearbeitenShortcutMenueEintraege();
        }
        protected override void UpdateUI()
        {
            // The touch effect is detached around the base update and attached again afterwards,
            // so it is active once the UI has been rebuilt.
            m_Image.RemoveTouchEffekt();
            base.UpdateUI();
            m_Image.AddTouchEffekt();
        }
        void OnSelectColor()
        {
            // The dialog is not awaited; the chosen color is written to m_CurrentColor whenever
            // the selection event fires.
            CDialogColorPicker cd = new CDialogColorPicker(m_Image.m_CurrentColor, "Zeichenfarbe");
            cd.OnSelItem += delegate (object o, Color e) { m_Image.m_CurrentColor = e; };
            ShowDialog(cd);
        }
        async void OnErase()
        {
            List<CAction> Actions = new List<CAction>();
            // Counts finished paths plus an in-progress path that already has points; for example,
            // no finished paths and a current path with 3 points gives 1.
            int CountActions = m_Image.completedPaths.Count;
            if (m_Image.m_CurrentDrawingObjectPath != null && m_Image.m_CurrentDrawingObjectPath.m_XmlPoints.m_Points.Count > 0)
            {
                ++CountActions;
            }
            if (CountActions == 0)
            {
                await DisplayAlert("Information", "Keine manuellen Markierungen zum Löschen vorhanden", "OK");
                return;
            }
            else if (CountActions == 1)
            {
                Actions.Add(new CAction(new Command(() => m_Image.ClearFingerPaint_All()), "Lösche Markierung"));
            }
            else
            {
                Actions.Add(new CAction(new Command(() => m_Image.ClearFingerPaint_Last()), "Lösche letzte Markierung"));
                Actions.Add(new CAction(new Command(() => m_Image.ClearFingerPaint_All()), "Lösche alle Markierungen"));
            }
            // A null selection means nothing was chosen; then no mark is removed and the page
            // stays unmodified.
            CAction Sel = await CAction.SelectActionAlsoIfOne(Actions, this, "Option");
            if (Sel != null)
            {
                Sel.DoAction(null);
                SetModified();
            }
        }
        /// <summary>
        /// Confirm handler; the in-progress path is not counted here, only completedPaths decides
        /// whether merging happens.
        /// </summary>
        Task<ObbeNex.Base.CSuccessResult> OnUpdateData()
        {
            if (m_bIntegriereMarkierungGleichInBild && m_Image.completedPaths.Count > 0)
            {
                string base64Image;
                // GetImage may already return an edited Base64 image, so the marks are merged onto
                // the latest crop or resize.
                using (System.IO.Stream stImage = GetImage())
                {
                    if (!ImageWithZoom.GetImageMitMarkierungAsBase64(m_Image.completedPaths, stImage, out base64Image))
                    {
                        return Task.FromResult(CSuccessResult.Fehler("Freihandzeichnung kann nicht ntegriert werden."));
                    }
                }
                // Paths go out as null because the marks are now part of the pixels; the file name
                // is passed unchanged alongside the new Base64.
                OnNewData(base64Image, m_Filename, null);
            }
            else
            {
                // m_JpgGrafikBase64 may be null here when the image came only from a file; the
                // subclass then gets the file name and the path list.
                OnNewData(m_JpgGrafikBase64, m_Filename, m_Image.completedPaths);
            }
            return Task.FromResult(ObbeNex.Base.CSuccessResult.OK(null));
        }
        public override void SetModified(bool bModified = true)
        {
            m_OkCancelHelper.SetModified(bModified);
        }
        void OnCrop()
        {
            // Crop needs the original size; without it an alert is shown, not awaited, and nothing
            // else happens.
            if (m_Image.m_OriginalGroesse.Width <= 0 || m_Image.m_OriginalGroesse.Height <= 0)
            {
                DisplayAlert("Information", "Das Bild liefert keine Information über seine Ausdehnung.", "Ok");
                return;
            }
            // The crop page later calls OnPictureCropped with the chosen rectangle in pixels of
            // the current image.
            StartNewPage(new PageCropImage(this, this, new PageCropImage.T_OnPictureCropped(OnPictureCropped)), true);
        }

        /// <summary>
        /// The destination bitmap has the crop size, and the source rectangle is drawn onto all of
        /// it at a 1:1 scale; afterwards the marks are moved relative to the old bitmap's size.
        /// </summary>
        CSuccessResult OnPictureCropped(SKRectI rcAusschnitt)
        {
            return OnPictSizeChanged_H(rcAusschnitt.Size, (SKCanvas surface, SKBitmap SrcBitmap, SKSizeI szNew) =>
            {
                surface.DrawBitmap(SrcBitmap, (SKRect)rcAusschnitt, new SKRect(0, 0, szNew.Width, szNew.Height));
            }, (SKBitmap OldBitmap, SKBitmap NewBitmap) =>
            {
                RecalcFingerPaintCoord(OldBitmap, rcAusschnitt);
            });
        }
        /// <summary>
        /// Mark points are stored as fractions of the image size; each is turned into pixels of the
        /// old bitmap, shifted by the crop origin, clamped into the crop and divided by the crop
        /// size. Example: old 1000x800, point (0.5, 0.5) gives (500, 400); crop left 200, top 100,
        /// size 400x400 gives (300, 300), which becomes (0.75, 0.75).
        /// </summary>
        void RecalcFingerPaintCoord(SKBitmap OldBitmap, SKRectI rcAusschnitt)
        {
            // Guards the divisions below against a zero-sized crop.
            if (rcAusschnitt.Width <= 0 || rcAusschnitt.Height <= 0)
            {
                return;
            }
            foreach (CDrawingObjectPath path in m_Image.completedPaths)
            {
                for (int i = 0; i < path.m_Points.Count; ++i)
                {
                    // SKPoint is a struct, so the changed copy must be written back at the end of
                    // the loop.
                    SKPoint pt = path.m_Points[i];
                    // Adding 0.5 before the int cast rounds non-negative values to the nearest
                    // pixel.
                    int nx = (int)(0.5 + pt.X * OldBitmap.Width);
                    int ny = (int)(0.5 + pt.Y * OldBitmap.Height);
                    nx -= rcAusschnitt.Left;
                    ny -= rcAusschnitt.Top;
                    // Points outside the crop are pinned to its border; for example, x 100 minus
                    // left 200 gives -100, which becomes 0.
                    if (nx < 0)
                    {
                        nx = 0;
                    }
                    else if (nx > rcAusschnitt.Width)
                    {
                        nx = rcAusschnitt.Width;
                    }
                    if (ny < 0)
                    {
                        ny = 0;
                    }
                    else if (ny > rcAusschnitt.Height)
                    {
                        ny = rcAusschnitt.Height;
                    }
                    pt.X = 1.0f * nx / rcAusschnitt.Width;
                    pt.Y = 1.0f * ny / rcAusschnitt.Height;
                    path.m_Points[i] = pt;
                }
            }
        }
        void OnResize()
        {
            if (m_Image.m_OriginalGroesse.Width <= 0 || m_Image.m_OriginalGroesse.Height <= 0)
            {
                DisplayAlert("Information", "Das Bild liefert keine Information über seine Ausdehnung.", "Ok");
                return;
            }
            // The dialog reports the chosen size back through OnPictSizeChanged.
            ShowDialog(new CDialogResizeImage(m_Image.m_OriginalGroesse, new CDialogResizeImage.T_OnSizeChanged(OnPictSizeChanged)));
        }
        /// <summary>
        /// Shared pipeline for crop and resize: decode the current image, create a bitmap of size
        /// sz, let DrawAction paint into it, let RecalcAction adjust the marks, then encode JPEG at
        /// quality 90 into m_JpgGrafikBase64 and reload the view. A null SKData or codec, or any
        /// exception before the assignment, leaves the stored image unchanged and returns an error
        /// result.
        /// </summary>
        CSuccessResult OnPictSizeChanged_H(SKSizeI sz, Action<SKCanvas, SKBitmap, SKSizeI> DrawAction, Action<SKBitmap, SKBitmap> RecalcAction)
        {
            bool bSucc = false;
            try
            {
                using (System.IO.Stream stImage = GetImage())
                using (SKData skData = SKData.Create(stImage))
                {
                    if (skData != null)
                    {
                        using (SKCodec skCodec = SKCodec.Create(skData))
                        {
                            if (skCodec != null)
                            {
                                using (SKBitmap skImageSrc = SKBitmap.Decode(skCodec))
                                {
                                    // The third argument false asks for a bitmap that is not
                                    // opaque.
                                    SKBitmap skImageDst = new SKBitmap(sz.Width, sz.Height, false);
                                    using (SKCanvas surface = new SKCanvas(skImageDst))
                                    {
                                        if (DrawAction != null)
                                        {
                                            DrawAction(surface, skImageSrc, sz);
                                        }
                                        if (RecalcAction != null)
                                        {
                                            // Resize passes no recalc because marks are fractions
                                            // of the image size and the whole image is stretched,
                                            // so their relative positions still hold.
                                            RecalcAction(skImageSrc, skImageDst);
                                        }
                                        using (SKData skDataNew = skImageDst.Encode(SKEncodedImageFormat.Jpeg, 90))
                                        {
                                            // From here on GetImage returns this result, so
                                            // successive crops and resizes build on each other.
                                            m_JpgGrafikBase64 = Convert.ToBase64String(skDataNew.ToArray());
                                            bSucc = true;
                                            SetModified();
                                            m_Image.Reload(true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            if (!bSucc)
            {
                return CSuccessResult.Fehler("Die Bildgröße konnte nicht geändert werden.");
            }
            return CSuccessResult.OK(null);
        }
        CSuccessResult OnPictSizeChanged(SKSizeI sz)
        {
            return OnPictSizeChanged_H(sz, (SKCanvas surface, SKBitmap SrcBitmap, SKSizeI szNew) =>
            {
                // Passing only a destination rectangle scales the whole source to the new size;
                // the aspect ratio changes if the new size differs in proportion.
                surface.DrawBitmap(SrcBitmap, new SKRect(0, 0, szNew.Width, szNew.Height));
            }, null);
        }
    }

    /// <summary>
    /// One crop handle, named by its horizontal and vertical place on the rectangle;
    /// m_LastDrawCoord is its screen position from the last paint and is used for hit tests.
    /// </summary>
    class CDragItemPosition
    {
        internal T_CoordPos m_XPos;
        internal T_CoordPos m_YPos;
        internal SKPoint m_LastDrawCoord;

        internal CDragItemPosition(T_CoordPos _XPos, T_CoordPos _YPos)
        {
            m_XPos = _XPos;
            m_YPos = _YPos;
        }
        /// <summary>
        /// Copies the placement only; m_LastDrawCoord starts at its default until the next paint.
        /// </summary>
        internal CDragItemPosition(CDragItemPosition Other)
        {
            m_XPos = Other.m_XPos;
            m_YPos = Other.m_YPos;
        }
        internal SKPoint CalcCoord(SKRect rc)
        {
            return new SKPoint(CalcCoord(m_XPos, rc.Left, rc.Right), CalcCoord(m_YPos, rc.Top, rc.Bottom));
        }
        /// <summary>
        /// Example: Middle with start 10 and end 30 gives 20; any other enum value falls back to
        /// start.
        /// </summary>
        static float CalcCoord(T_CoordPos pos, float start, float end)
        {
            switch(pos)
            {
                case T_CoordPos.Start:
                    return start;
                case T_CoordPos.Middle:
                    return (start + end) / 2;
                case T_CoordPos.End:
                    return end;
                default:
                    return start;
            }
        }
    }
    class CDragRectanglePositions
    {
        internal CDragRectanglePositions()
        {
        }

        /// <summary>
        /// Four corners and four edge midpoints; there is no Middle/Middle entry, so no handle
        /// moves the whole rectangle.
        /// </summary>
        internal CDragItemPosition[] m_Positions = new CDragItemPosition[] {
                                                            new CDragItemPosition(T_CoordPos.Start, T_CoordPos.Start),
                                                            new CDragItemPosition(T_CoordPos.Middle, T_CoordPos.Start),
                                                            new CDragItemPosition(T_CoordPos.End, T_CoordPos.Start),
                                                            new CDragItemPosition(T_CoordPos.Start, T_CoordPos.Middle),
                                                            new CDragItemPosition(T_CoordPos.End, T_CoordPos.Middle),
                                                            new CDragItemPosition(T_CoordPos.Start, T_CoordPos.End),
                                                            new CDragItemPosition(T_CoordPos.Middle, T_CoordPos.End),
                                                            new CDragItemPosition(T_CoordPos.End, T_CoordPos.End),
                                                            };
    }
    class CropImageCanvas : ImageWithZoom
    {
        internal PageCropImage m_Parent;
        /// <summary>
        /// Committed selection in fractions of the image size; the default is the central 60
        /// percent in both directions.
        /// </summary>
        internal SKRect m_rcAusschnitt = new SKRect(0.2f, 0.2f, 0.8f, 0.8f);
        internal CDragRectanglePositions m_rcPositions = new CDragRectanglePositions();

        /// <summary>
        /// Working copy changed while dragging; it replaces m_rcAusschnitt only when a move ends
        /// with a valid size.
        /// </summary>
        SKRect m_rcCurrentAuschnitt;

        /// <summary>
        /// Handle being dragged, or null; paint uses it to choose between the working copy and the
        /// committed rectangle, and to choose the color.
        /// </summary>
        CDragItemPosition m_CurrentDragItemPosition;
        /// <summary>
        /// Handle radius, set during paint; before the first paint it is 0, so no hit test can
        /// succeed.
        /// </summary>
        internal float m_DragPosRectangleSize;

        internal CropImageCanvas(PageCropImage _Parent):base(_Parent.m_ShowImages)
        {
            m_bSupportMove = true;
            m_bSupportRotate = false;
            m_bSupportPinchPan = false;
            m_Parent = _Parent;
        }
        protected override void OnNewTouchAction_Select_Enter(Point Location)
        {
            OnNewTouchAction_SelectorMove_Enter(Location);
        }
        protected override void OnNewTouchAction_Move_Enter(Point Location)
        {
            OnNewTouchAction_SelectorMove_Enter(Location);
        }
        /// <summary>
        /// Hit test against the handle positions from the last paint. A touch counts when its
        /// squared distance is below (2 × radius)², e.g. radius 10 accepts up to 20 pixels away.
        /// The first match in array order wins and resets the working copy to the committed
        /// rectangle; a miss clears the current handle.
        /// </summary>
        void OnNewTouchAction_SelectorMove_Enter(Point Location)
        {
            CDragItemPosition NewItem = null;
            double rr = 4.0 * m_DragPosRectangleSize * m_DragPosRectangleSize;
            for (int i = 0; i < m_rcPositions.m_Positions.Length; ++i)
            {
                CDragItemPosition itm = m_rcPositions.m_Positions[i];
                if (Math.Pow(itm.m_LastDrawCoord.X - Location.X, 2) + Math.Pow(itm.m_LastDrawCoord.Y - Location.Y, 2) < rr)
                {
                    NewItem = itm;
                    m_rcCurrentAuschnitt = m_rcAusschnitt;
                    break;
                }
            }
            if (NewItem != m_CurrentDragItemPosition)
            {
                m_CurrentDragItemPosition = NewItem;
                InvalidateSurface();
            }
        }
        /// <summary>
        /// Every call below asks for a pair that exists in the array, since only Middle/Middle is
        /// missing and no caller requests it.
        /// </summary>
        CDragItemPosition GetDragItemPosition(T_CoordPos x, T_CoordPos y)
        {
            for (int i = 0; i < m_rcPositions.m_Positions.Length; ++i)
            {
                CDragItemPosition itm = m_rcPositions.m_Positions[i];
                if (itm.m_XPos == x && itm.m_YPos == y)
                {
                    return itm;
                }
            }
            return new CDragItemPosition(T_CoordPos.Start, T_CoordPos.Start);
        }
        protected override void OnNewTouchAction_Moved(CSkiaTouchInformation Info)
        {
            if (m_CurrentDragItemPosition != null)
            {
                // The touch point is converted into the same units as the selection rectangle.
                SKPoint pt = ConvertToPixel_RelToImage(Info.m_CurrentLocation);
                /* Evtl kann die aktuelle Position nicht gehalten werden, weil das Rechteck dann invertiert wird - stattdessen im Rechteck halten */
                if (pt.X < m_rcCurrentAuschnitt.Left && m_CurrentDragItemPosition.m_XPos == T_CoordPos.End)
                {
                    m_CurrentDragItemPosition = GetDragItemPosition(T_CoordPos.Start, m_CurrentDragItemPosition.m_YPos);
                }
                if (pt.X > m_rcCurrentAuschnitt.Right && m_CurrentDragItemPosition.m_XPos == T_CoordPos.Start)
                {
                    m_CurrentDragItemPosition = GetDragItemPosition(T_CoordPos.End, m_CurrentDragItemPosition.m_YPos);
                }
                if (pt.Y < m_rcCurrentAuschnitt.Top && m_CurrentDragItemPosition.m_YPos == T_CoordPos.End)
                {
                    m_CurrentDragItemPosition = GetDragItemPosition(m_CurrentDragItemPosition.m_XPos, T_CoordPos.Start);
                }
                if (pt.Y > m_rcCurrentAuschnitt.Bottom && m_CurrentDragItemPosition.m_YPos == T_CoordPos.Start)
                {
                    m_CurrentDragItemPosition = GetDragItemPosition(m_CurrentDragItemPosition.m_XPos, T_CoordPos.End);
                }
                // A Middle value leaves that axis alone, so edge-midpoint handles move only one
                // edge.
                if (m_CurrentDragItemPosition.m_XPos == T_CoordPos.Start)
                {
                    m_rcCurrentAuschnitt.Left = pt.X;
                }
                else if (m_CurrentDragItemPosition.m_XPos == T_CoordPos.End)
                {
                    m_rcCurrentAuschnitt.Right = pt.X;
                }
                if (m_CurrentDragItemPosition.m_YPos == T_CoordPos.Start)
                {
                    m_rcCurrentAuschnitt.Top = pt.Y;
                }
                else if (m_CurrentDragItemPosition.m_YPos == T_CoordPos.End)
                {
                    m_rcCurrentAuschnitt.Bottom = pt.Y;
                }
                InvalidateSurface();
            }
        }
        /// <summary>
        /// Cancel and the select gestures only end the drag; the working copy is dropped and the
        /// committed selection remains.
        /// </summary>
        protected override void OnNewTouchAction_Select_Cancel()
        {
            Done();
        }
        protected override void OnNewTouchAction_Select_Done(Point Location)
        {
            Done();
        }
        protected override void OnNewTouchAction_Move_Cancel()
        {
            Done();
        }
        protected override void OnNewTouchAction_Move_Done()
        {
            // An invalid working rectangle is silently discarded; only a valid one marks the page
            // modified and becomes the committed selection.
            if (HabeGueltigeNeueGroesse(m_rcCurrentAuschnitt))
            {
                m_Parent.m_OkCancelHelper.SetModified();
                m_rcAusschnitt = m_rcCurrentAuschnitt;
            }
            Done();
        }
        void Done()
        {
            m_CurrentDragItemPosition = null;
            InvalidateSurface();
        }
        protected override void SkiaCtrl_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            base.SkiaCtrl_PaintSurface(sender, args);

            // Handle radius is half the font size, so handles scale with the text size.
            m_DragPosRectangleSize = m_FontSizeInPixel / 2;

            // While dragging, the working copy is shown; otherwise the committed selection is.
            SKRect rcEditRange = m_CurrentDragItemPosition != null ? m_rcCurrentAuschnitt : m_rcAusschnitt;
            SKPoint ptStart = ConvertFromPixel_RelToDrawImage(new SKPoint(rcEditRange.Left, rcEditRange.Top));
            SKPoint ptEnd = ConvertFromPixel_RelToDrawImage(new SKPoint(rcEditRange.Right, rcEditRange.Bottom));
            SKRect rcItems = new SKRect(ptStart.X, ptStart.Y, ptEnd.X, ptEnd.Y);
            if (m_Image != null && m_Image.Width > 0 && m_Image.Height > 0)
            {
                /* Draw Around Rectangle */
                SKRect rcDrawImageInSkiaKoord = CalcDrawRectInSkiaCoords();
                // Top and bottom bands span the full image width, while the left and right bands
                // cover only the height between them, so the four dimmed areas do not overlap.
                SKRect[] rcs = new SKRect[] {
                    new SKRect(rcDrawImageInSkiaKoord.Left, rcDrawImageInSkiaKoord.Top, rcDrawImageInSkiaKoord.Right, rcItems.Top),
                    new SKRect(rcDrawImageInSkiaKoord.Left, rcItems.Bottom, rcDrawImageInSkiaKoord.Right, rcDrawImageInSkiaKoord.Bottom),
                    new SKRect(rcDrawImageInSkiaKoord.Left, rcItems.Top, rcItems.Left, rcItems.Bottom),
                    new SKRect(rcItems.Right, rcItems.Top, rcDrawImageInSkiaKoord.Right, rcItems.Bottom),
                    };
                // White with alpha 164 lightens everything outside the selection.
                SKColor skTransparent = new SKColor(255, 255, 255, 164);
                SKPaint skPaintTransparent = new SKPaint
                {
                    Style = SKPaintStyle.Fill,
                    Color = skTransparent,
                };
                foreach (SKRect r in rcs)
                {
                    args.Surface.Canvas.DrawRect(r, skPaintTransparent);
                }
            }
            SKPath path = new SKPath();
            path.AddRect(rcItems);
            for (int i = 0; i < m_rcPositions.m_Positions.Length; ++i)
            {
                CDragItemPosition pos = m_rcPositions.m_Positions[i];
                // Stores each handle's screen position for the next touch hit test.
                pos.m_LastDrawCoord = pos.CalcCoord(rcItems);
                path.AddCircle(pos.m_LastDrawCoord.X, pos.m_LastDrawCoord.Y, m_DragPosRectangleSize, SKPathDirection.Clockwise);
            }
            Xamarin.Forms.Color fMarkCol;
            // Red marks an invalid size, violet an active drag and blue an idle valid selection.
            if (!HabeGueltigeNeueGroesse(rcEditRange))
            {
                fMarkCol = MFColors.m_GetRedColor;
            }
            else
            {
                fMarkCol = m_CurrentDragItemPosition != null ? MFColors.m_GetVioletColor : MFColors.m_GetBlueColor;
            }
            SKPaint paint = new SKPaint()
            {
                Style = SKPaintStyle.Stroke,
                StrokeCap = SKStrokeCap.Round,
                StrokeJoin = SKStrokeJoin.Round,
                Color = fMarkCol.ToSKColor(),
                StrokeWidth = Math.Max(2, m_FontSizeInPixel / 7),
            };
            args.Surface.Canvas.DrawPath(path, paint);
        }
        internal bool HabeGueltigeNeueGroesse()
        {
            return HabeGueltigeNeueGroesse(m_rcAusschnitt);
        }
        /// <summary>
        /// Values are checked in percent of the image size: each edge must lie within 0..100, width
        /// and height must each exceed 1, and left must come before right and top before bottom. A
        /// selection covering at least 99 in both directions is rejected, since it would keep
        /// nearly the whole image. Example: 0.2..0.8 gives 60 by 60 and is valid; 0..1 on both axes
        /// is rejected.
        /// </summary>
        internal static bool HabeGueltigeNeueGroesse(SKRect rc)
        {
            if (CCompare.Compare(100 * rc.Left, 0, 0.001) < 0)
            {
                return false;
            }
            if (CCompare.Compare(100 * rc.Right, 100, 0.001) > 0)
            {
                return false;
            }
            if (CCompare.Compare(100 * rc.Top, 0, 0.001) < 0)
            {
                return false;
            }
            if (CCompare.Compare(100 * rc.Bottom, 100, 0.001) > 0)
            {
                return false;
            }
            if (CCompare.Compare(100 * rc.Width, 1, 0.001) <= 0)
            {
                return false;
            }
            if (CCompare.Compare(100 * rc.Height, 1, 0.001) <= 0)
            {
                return false;
            }
            /* Es würde das ganze lange Bild erhalten mit Zoom - keinen Sinnt */
            if (CCompare.Compare(100 * rc.Width, 99, 0.001)>=0 && CCompare.Compare(100 * rc.Height, 99, 0.001) >= 0)
            {
                return false;
            }
            if (CCompare.Compare(100 * rc.Left, 100*rc.Right, 0.001) >= 0)
            {
                return false;
            }
            if (CCompare.Compare(100 * rc.Top, 100 * rc.Bottom, 0.001) >= 0)
            {
                return false;
            }
            if (CCompare.Compare(100 * rc.Right, 100 * rc.Left, 0.001) <= 0)
            {
                return false;
            }
            if (CCompare.Compare(100 * rc.Bottom, 100 * rc.Top, 0.001) <= 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Converts the fractions to rounded pixel positions; for example, 0.2..0.8 on a 1000x800
        /// image gives (200, 160, 800, 640). Without an image it returns an empty rectangle.
        /// </summary>
        internal SKRectI GetAusschnittInBildKoordinaten()
        {
            if (m_Image == null)
            {
                return new SKRectI(0, 0, 0, 0);
            }
            return new SKRectI((int)(0.5 + m_rcAusschnitt.Left * m_Image.Width), (int)(0.5 + m_rcAusschnitt.Top * m_Image.Height),
                            (int)(0.5 + m_rcAusschnitt.Right * m_Image.Width), (int)(0.5 + m_rcAusschnitt.Bottom * m_Image.Height));
        }
    }
    /* Eingabe */
    public class PageCropImage : CBaseView
    {
        internal PageBaseWithProgress m_Parent;
        /// <summary>
        /// Image source handed to the canvas base class.
        /// </summary>
        internal IPageShowImages m_ShowImages;
        T_OnPictureCropped m_OnPictureCropped;
        CropImageCanvas m_Image;
        /// <summary>
        /// Internal so the canvas can mark the page modified after a committed drag.
        /// </summary>
        internal PageOkCancelHelper m_OkCancelHelper;

        /// <summary>
        /// Receives the crop in pixels of the current image; its result becomes the result of the
        /// confirm.
        /// </summary>
        public delegate CSuccessResult T_OnPictureCropped(SKRectI rcAusschnitt);

        public PageCropImage(PageBaseWithProgress _Parent, IPageShowImages _ShowImages, T_OnPictureCropped _OnPictureCropped)
        {
            m_Parent = _Parent;
            m_ShowImages = _ShowImages;
            m_OnPictureCropped = _OnPictureCropped;

            m_Image = new CropImageCanvas(this);
            m_OkCancelHelper = new PageOkCancelHelper(this, new PageOkCancelHelper.T_OnUpdateDataFct(OnUpdateData));
        }
        protected override void AddContent(bool bIsHoriz, StackLayout Parent)
        {
            Parent.Children.Add(m_Image);
        }
        protected override void OnAppearing()
        {
            // Touch handling is active only while the page is on screen.
            m_Image.AddTouchEffekt();
            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            m_Image.RemoveTouchEffekt();
            base.OnDisappearing();
        }
        protected Task<CSuccessResult> OnUpdateData()
        {
            // Rejects an invalid committed selection; otherwise forwards the pixel rectangle to
            // the callback and returns its result.
            if (!m_Image.HabeGueltigeNeueGroesse())
            {
                return Task.FromResult(CSuccessResult.Fehler("Die neue Größe ist ungültig."));
            }
            if (m_OnPictureCropped != null)
            {
                return Task.FromResult(m_OnPictureCropped(m_Image.GetAusschnittInBildKoordinaten()));
            }
            return Task.FromResult(ObbeNex.Base.CSuccessResult.OK(null));
        }
    }
}
