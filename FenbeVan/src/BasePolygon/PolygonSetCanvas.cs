/*
 * Draws a polygon set (hatched polygons, edges, vertices, text objects and dimension lines) onto a
 * SkiaSharp canvas, fitted to the canvas size, and maps touches back to the objects under the
 * finger. Each paint goes from SkiaCtrl_PaintSurface_Main, which drops cached fit values when the
 * pixel size changes, to SkiaCtrl_PaintSurface, which sets font and stroke sizes and then gets or
 * computes a CEinpassenValues through OnEinpassen. That fit decides a possible 90 degree turn,
 * builds auto-positioned dimension copies, searches for a scale, and hides dimension texts that
 * overlap. The turn flag, the hidden list and the copied dimensions are shared state: the fit
 * writes them, and drawing and hit testing read them. Touch handlers convert screen points with
 * the same cached values, and pinch/pan gestures change the zoom fields on those cached values.
 */
using ObbeNex;
using ObbeNex.Base;
using ObbeNex.Gestures;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace FenbeVan.BasePolygon
{
    /// <summary>
    /// Canvas view built on SKCanvasViewWithTouch; the gesture callbacks overridden near the end
    /// come from that base and drive selection, pinch/pan and double-click reset.
    /// </summary>
    public class PolygonSetCanvas : SKCanvasViewWithTouch
    {
        /// <summary>
        /// When true, object coordinates are turned 90 degrees before scaling. Only
        /// SetDrehe90GradBeiBedarf sets it, and only when rotating to fit is allowed. The
        /// coordinate mappings, dimension building and text angles all read it.
        /// </summary>
        private bool m_bDrehe90Grad;
        /// <summary>
        /// Its Height, times m_XamarinFormsViewForDPI_UmrechnungsFaktorHoehe and divided by
        /// m_DPIFaktor, gives the font size in pixels at each paint.
        /// </summary>
        private View m_XamarinFormsViewForDPI;
        private double m_XamarinFormsViewForDPI_UmrechnungsFaktorHoehe;
        /// <summary>
        /// When true, IsHidden returns false for every dimension, so overlapping dimension texts
        /// are measured and drawn anyway.
        /// </summary>
        protected bool m_bShowAlleMasse;
        private CPolygonSet _PolygonSet;

        /// <summary>
        /// Both are recomputed at the start of every paint; the stroke width is one twentieth of
        /// the font size, but never below 1 pixel.
        /// </summary>
        protected float FontSizeInPixel;
        protected float LineStrokeWidthInPixel;

        private bool _bDarfPolygonSetDrehenZumEinpassen;

        /// <summary>
        /// Direkt draws the set's own dimensions with their stored distances. The other modes draw
        /// the copies in m_Bemassungen; OnEinpassen fills those copies only for AutoPos.
        /// </summary>
        protected T_ShowBemassung m_ShowBemassung;

        public bool m_bSupportDarkMode;
        /// <summary>
        /// Offsets in object units added to every point before the turn and scaling;
        /// RelDrawPolygonSet sets them for one call and then restores them.
        /// </summary>
        public double m_IncrObjCoordX;
        public double m_IncrObjCoordY;
        /// <summary>
        /// Pixel size seen by the last paint; a different size clears the cached fit values.
        /// </summary>
        private int? InitialWidth;
        private int? InitialHeight;

        /// <summary>
        /// The setter runs the OnChangedPolygonSet hook and then Invalidate, which by default
        /// clears the fit so the next paint fits the new set.
        /// </summary>
        public CPolygonSet m_PolygonSet
        {
            get { return _PolygonSet; }
            set
            {
                _PolygonSet = value;
                OnChangedPolygonSet();
                Invalidate();
            }
        }

        /// <summary>
        /// Raised on every paint where the set is not null, with true when at least one dimension
        /// is hidden because its text overlaps another.
        /// </summary>
        public event EventHandler<bool> OnHiddenBemassungen;

        /// <summary>
        /// Filled only during the fit pass. It pairs each visible dimension with its generated edge
        /// and text, and the overlap checks read it. Drawing passes null, so this list stays as the
        /// last fit left it.
        /// </summary>
        private List<CBemassungHelper> BemassungHelperArray = new List<CBemassungHelper>();
        /// <summary>
        /// Dimensions whose text overlaps another visible text. It is cleared and rebuilt in every
        /// iteration of the scale search and looked up with List.IndexOf.
        /// </summary>
        private List<CBemassung> HiddenWegenUeberschneidung = new List<CBemassung>();
        /// <summary>
        /// Per-dimension distance in font heights, cleared at the start of each scale search.
        /// GetAbstandInFontHoehe fills it lazily, so the values stay fixed for one fit.
        /// </summary>
        private Dictionary<CBemassung, int> m_AbstandInFontHoehe = new Dictionary<CBemassung, int>();
        private List<CBemassung> m_Bemassungen = new List<CBemassung>();
        /// <summary>
        /// Fit values cached under the key "widthxheight" of the view; every access locks the
        /// dictionary.
        /// </summary>
        private Dictionary<string, CEinpassenValues> m_EinpassenValues = new Dictionary<string, CEinpassenValues>();

        public bool m_bDarfPolygonSetDrehenZumEinpassen
        {
            get { return _bDarfPolygonSetDrehenZumEinpassen; }
            set { _bDarfPolygonSetDrehenZumEinpassen = value; }
        }

        /// <summary>
        /// Switches read by GetObjectsAt_H; a false switch leaves that kind of object out of touch
        /// hit testing.
        /// </summary>
        public bool m_bSupportClick_TextObjects = true;
        public bool m_bSupportClick_Vertices = true;
        public bool m_bSupportClick_Bemassung = true;
        public bool m_bSupportClick_Edges = true;
        public bool m_bSupportClick_Polygone = true;

        /// <summary>
        /// Stores the dimension mode and the view used for font sizing, then hooks the paint
        /// handler that runs every draw.
        /// </summary>
        public PolygonSetCanvas(T_ShowBemassung _ShowBemassung, View _XamarinFormsViewForDPI)
        {
            m_ShowBemassung = _ShowBemassung;
            m_XamarinFormsViewForDPI = _XamarinFormsViewForDPI;
            m_XamarinFormsViewForDPI_UmrechnungsFaktorHoehe = 0.8;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.FillAndExpand;

            PaintSurface += SkiaCtrl_PaintSurface_Main;
        }

        private string GetEinpassenValuesKey(int Width, int Height)
        {
            return string.Format("{0}x{1}", Width, Height);
        }
        /// <summary>
        /// The key uses the view's layout Width and Height, formatted with string.Format, e.g. 360
        /// and 640 give "360x640". The cache is cleared separately whenever the pixel size changes.
        /// </summary>
        private string GetEinpassenValuesKey(View vw)
        {
            return string.Format("{0}x{1}", vw.Width, vw.Height);
        }
        /// <summary>
        /// Virtual; called on a size change and by Invalidate, so the next paint recomputes the
        /// fit.
        /// </summary>
        public virtual void ClearEinpassenValues()
        {
            lock (m_EinpassenValues)
            {
                m_EinpassenValues.Clear();
            }
        }
        /// <summary>
        /// Returns null when no fit exists yet for the view's current size; callers treat null as
        /// "not fitted".
        /// </summary>
        public CEinpassenValues GetEinpassenValues(View vw)
        {
            lock (m_EinpassenValues)
            {
                CEinpassenValues result;
                string k = GetEinpassenValuesKey(vw);
                if (m_EinpassenValues.TryGetValue(k, out result))
                {
                    return result;
                }
                return null;
            }
        }
        public void SetEinpassenValues(View vw, CEinpassenValues Data)
        {
            lock (m_EinpassenValues)
            {
                string k = GetEinpassenValuesKey(vw);
                m_EinpassenValues[k] = Data;
            }
        }

        /// <summary>
        /// Scales and shifts one axis, then truncates toward zero by the int cast, e.g. scale 20, v
        /// 3.5, translation 10 gives 80.
        /// </summary>
        private int GetDrawCoord(double v, double Translation, double CurrentScale)
        {
            return (int)(CurrentScale * (v) + Translation);
        }
        /// <summary>
        /// Inverse of GetDrawCoord: (80 - 10) / 20 = 3.5. A scale near zero asserts and returns the
        /// input unchanged, so there is no division by zero.
        /// </summary>
        private double GetObjectCoord(double v, double Translation, double CurrentScale)
        {
            if (Math.Abs(CurrentScale) < 1e-6)
            {
                CObject.ASSERT(false);
                return v;
            }
            return (v - Translation) / CurrentScale;
        }

        /// <summary>
        /// A 90 degree turn maps (x, y) to (-y, x). GetObjectCoordX/Y apply the inverse mapping
        /// after undoing scale and translation.
        /// </summary>
        private double GetCoordX(double x, double y)
        {
            if (!m_bDrehe90Grad)
            {
                return x;
            }
            else
            {
                return -y;
            }
        }
        private double GetCoordY(double x, double y)
        {
            if (!m_bDrehe90Grad)
            {
                return y;
            }
            else
            {
                return x;
            }
        }

        /// <summary>
        /// The offsets are added in object units before the optional turn; the fit's translation
        /// and scale are applied after it. Virtual so subclasses can change the mapping.
        /// </summary>
        protected virtual int GetDrawCoordX(double x, double y, CEinpassenValues EinpassenValues)
        {
            return GetDrawCoord(GetCoordX(x + m_IncrObjCoordX, y + m_IncrObjCoordY), EinpassenValues.GetTranslationX(), EinpassenValues.GetScale());
        }
        protected virtual int GetDrawCoordY(double x, double y, CEinpassenValues EinpassenValues)
        {
            return GetDrawCoord(GetCoordY(x + m_IncrObjCoordX, y + m_IncrObjCoordY), EinpassenValues.GetTranslationY(), EinpassenValues.GetScale());
        }

        /// <summary>
        /// Undoes translation and scale on each axis, then reverses the turn. With the turn on,
        /// object x is the unscaled draw Y and object y is the negated unscaled draw X. Example:
        /// object (2, 5) turns to (-5, 2), and the inverse returns x = 2, y = -(-5) = 5.
        /// </summary>
        public double GetObjectCoordX(double x, double y, CEinpassenValues EinpassenValues)
        {
            double objx = GetObjectCoord(x, EinpassenValues.GetTranslationX(), EinpassenValues.GetScale());
            double objy = GetObjectCoord(y, EinpassenValues.GetTranslationY(), EinpassenValues.GetScale());
            return m_bDrehe90Grad ? objy : objx;
        }
        public double GetObjectCoordY(double x, double y, CEinpassenValues EinpassenValues)
        {
            double objx = GetObjectCoord(x, EinpassenValues.GetTranslationX(), EinpassenValues.GetScale());
            double objy = GetObjectCoord(y, EinpassenValues.GetTranslationY(), EinpassenValues.GetScale());
            return m_bDrehe90Grad ? -objx : objy;
        }
        public double GetObjectCoordX(Point p, CEinpassenValues EinpassenValues)
        {
            return GetObjectCoordX(p.X, p.Y, EinpassenValues);
        }

        public double GetObjectCoordY(Point p, CEinpassenValues EinpassenValues)
        {
            return GetObjectCoordY(p.X, p.Y, EinpassenValues);
        }

        /// <summary>
        /// Adds one mapped point to a bounding rectangle kept in draw pixels.
        /// </summary>
        private void CalcDrawRect(double x, double y, ref CMinMaxRect MinMaxRect, CEinpassenValues EinpassenValues)
        {
            MinMaxRect.AddVertex(GetDrawCoordX(x, y, EinpassenValues), GetDrawCoordY(x, y, EinpassenValues));
        }
        private void CalcDrawRect(CVertex v, ref CMinMaxRect MinMaxRect, CEinpassenValues EinpassenValues)
        {
            CalcDrawRect(v.x, v.y, ref MinMaxRect, EinpassenValues);
        }
        private void CalcDrawRect(CEdge e, ref CMinMaxRect MinMaxRect, CEinpassenValues EinpassenValues)
        {
            foreach (CVertex v in e.Vertices)
            {
                CalcDrawRect(v, ref MinMaxRect, EinpassenValues);
            }
        }
        /// <summary>
        /// Also stores the rotation-aware text rectangle on t.m_DrawRect, which the overlap checks
        /// later read.
        /// </summary>
        private void CalcDrawRect(CTextObject t, SKPaint paintText, ref CMinMaxRect MinMaxRect, CEinpassenValues EinpassenValues)
        {
            t.m_DrawRect = CalcDrawRect(t, paintText, true, EinpassenValues);
            MinMaxRect.AddVertex(t.m_DrawRect.left, t.m_DrawRect.top);
            MinMaxRect.AddVertex(t.m_DrawRect.right, t.m_DrawRect.bottom);
        }

        /// <summary>
        /// Font pixel size over scale gives the font height in object units, e.g. 16 px at scale 40
        /// gives 0.4.
        /// </summary>
        protected double GetFontSizeInMeter(CEinpassenValues EinpassenValues)
        {
            return FontSizeInPixel / EinpassenValues.GetScale();
        }

        /// <summary>
        /// Fit-pass variant: it records each dimension's generated edge and text in
        /// BemassungHelperArray for overlap detection.
        /// </summary>
        private void AddDrawingObjects_ForCalcDrawRect(List<CBemassung> Bemassungen, List<CEdge> Edges, List<CTextObject> TextObjects, CEinpassenValues EinpassenValues)
        {
            AddDrawingObjects_H(Bemassungen, Edges, TextObjects, BemassungHelperArray, EinpassenValues);
        }

        /// <summary>
        /// Draw variant: it passes null, so the helper list from the last fit is kept.
        /// </summary>
        private void AddDrawingObjects_ForDraw(List<CBemassung> Bemassungen, List<CEdge> Edges, List<CTextObject> TextObjects, CEinpassenValues EinpassenValues)
        {
            AddDrawingObjects_H(Bemassungen, Edges, TextObjects, null, EinpassenValues);
        }

        /// <summary>
        /// Builds a temporary edge and text for every dimension that is not hidden and appends them
        /// to the given lists. Hidden dimensions add nothing, so they neither enlarge the bounds
        /// nor get drawn. The helper list, if given, is cleared first and then gets one entry per
        /// built dimension.
        /// </summary>
        private void AddDrawingObjects_H(List<CBemassung> Bemassungen, List<CEdge> Edges, List<CTextObject> TextObjects, List<CBemassungHelper> HelperArray, CEinpassenValues EinpassenValues)
        {
            if (HelperArray != null)
            {
                HelperArray.Clear();
            }
            double FontSize = GetFontSizeInMeter(EinpassenValues);
            foreach (CBemassung b in Bemassungen)
            {
                if (!IsHidden(b))
                {
                    double Abstand = 0;
                    // In Direkt mode a stored metre distance other than zero is used as it is.
                    // Otherwise the distance is 1.4 font heights per step, e.g. font 0.4 and step
                    // 2 give 1.12.
                    if ((m_ShowBemassung == T_ShowBemassung.Direkt) && (Math.Abs(b.AbstandInMeter) > 1e-6))
                    {
                        Abstand = b.AbstandInMeter;
                    }
                    else
                    {
                        // Direkt reads the step from the dimension itself. Other modes go through
                        // the per-fit cache, which keeps the value the first time it is asked.
                        int AbstandInFontHoehe = (m_ShowBemassung == T_ShowBemassung.Direkt) ? b.AbstandInFontHoehe : GetAbstandInFontHoehe(b);
                        Abstand = 1.4 * FontSize * AbstandInFontHoehe;
                    }
                    // InitDrawingObjects fills m_LastDrawEdge and m_LastDrawTextObject, which the
                    // next lines read.
                    b.InitDrawingObjects(m_bDrehe90Grad, Abstand, FontSize);

                    if (HelperArray != null)
                    {
                        HelperArray.Add(new CBemassungHelper(b, b.m_LastDrawEdge, b.m_LastDrawTextObject));
                    }

                    // The generated objects take the dimension's selection state, so they are
                    // drawn in the matching pass, and they point back to the dimension that owns
                    // them.
                    b.m_LastDrawTextObject.m_bSelected = b.m_LastDrawEdge.m_bSelected = this.GetCurrentSelected(b);
                    b.m_LastDrawTextObject.m_IstTempUndGehoertZuBemassung = b.m_LastDrawEdge.m_IstTempUndGehoertZuBemassung = b;
                    Edges.Add(b.m_LastDrawEdge);
                    TextObjects.Add(b.m_LastDrawTextObject);
                }
            }
        }
        private void CalcDrawRect(List<CVertex> Array, ref CMinMaxRect MinMaxRect, CEinpassenValues EinpassenValues)
        {
            foreach (CVertex v in Array)
            {
                CalcDrawRect(v, ref MinMaxRect, EinpassenValues);
            }
        }
        private void CalcDrawRect(List<CEdge> Array, ref CMinMaxRect MinMaxRect, CEinpassenValues EinpassenValues)
        {
            foreach (CEdge v in Array)
            {
                CalcDrawRect(v, ref MinMaxRect, EinpassenValues);
            }
        }
        protected static SKColor GetFGColor()
        {
            return MFColors.m_ColorForeground.ToSKColor();
        }
        /// <summary>
        /// Creates a new paint on each call; its text size comes from FontSizeInPixel, so the paint
        /// handler must have set that value first.
        /// </summary>
        protected SKPaint GetPaintText()
        {
            return new SKPaint()
            {
                Style = SKPaintStyle.Fill,
                Color = GetFGColor(),
                TextSize = FontSizeInPixel,
                IsAntialias = true
            };
        }

        private void CalcDrawRect(List<CTextObject> Array, ref CMinMaxRect MinMaxRect, CEinpassenValues EinpassenValues)
        {
            SKPaint paintText = GetPaintText();
            foreach (CTextObject v in Array)
            {
                CalcDrawRect(v, paintText, ref MinMaxRect, EinpassenValues);
            }
        }
        /// <summary>
        /// Builds the drawing objects for the dimensions through the fit-pass path, so the helpers
        /// and text rectangles are refreshed, then adds texts and edges to the bounds. An empty
        /// list returns at once.
        /// </summary>
        protected virtual void CalcDrawRect(List<CBemassung> Array, ref CMinMaxRect MinMaxRect, CEinpassenValues EinpassenValues)
        {
            if (Array.Count == 0)
            {
                return;
            }
            List<CEdge> DrawingEdges = new List<CEdge>();
            List<CTextObject> DrawingTextObjects = new List<CTextObject>();
            AddDrawingObjects_ForCalcDrawRect(Array, DrawingEdges, DrawingTextObjects, EinpassenValues);

            CalcDrawRect(DrawingTextObjects, ref MinMaxRect, EinpassenValues);
            CalcDrawRect(DrawingEdges, ref MinMaxRect, EinpassenValues);
        }

        /// <summary>
        /// Bounding rectangle in pixels over vertices, edges, text objects and dimensions for the
        /// current scale. A null set leaves the rectangle untouched.
        /// </summary>
        protected virtual void CalcDrawRect(ref CMinMaxRect MinMaxRect, CEinpassenValues EinpassenValues)
        {
            if (m_PolygonSet == null)
            {
                return;
            }
            CalcDrawRect(m_PolygonSet.Vertices, ref MinMaxRect, EinpassenValues);
            CalcDrawRect(m_PolygonSet.Edges, ref MinMaxRect, EinpassenValues);
            CalcDrawRect(m_PolygonSet.TextObjects, ref MinMaxRect, EinpassenValues);
            // Direkt measures the set's own dimensions; other modes measure the copies in
            // m_Bemassungen.
            if (m_ShowBemassung == T_ShowBemassung.Direkt)
            {
                CalcDrawRect(m_PolygonSet.Bemassung, ref MinMaxRect, EinpassenValues);
            }
            else
            {
                CalcDrawRect(m_Bemassungen, ref MinMaxRect, EinpassenValues);
            }
        }
        /// <summary>
        /// Returns false when either text or its measured rectangle is missing; otherwise it
        /// returns whether the two rectangles intersect.
        /// </summary>
        private bool Bemassung_TextUeberscheidetSich(CTextObject TextObject1, CTextObject TextObject2)
        {
            if (TextObject1 == null)
            {
                return false;
            }
            if (TextObject1.m_DrawRect == null)
            {
                return false;
            }
            if (TextObject2 == null)
            {
                return false;
            }
            if (TextObject2.m_DrawRect == null)
            {
                return false;
            }
            return TextObject1.m_DrawRect.Intersect(TextObject2.m_DrawRect);
        }

        /// <summary>
        /// One-directional test: true when a vertex of Other lies inside Edge. That means a
        /// parameter strictly between 1e-6 and 1 - 1e-6, a distance below 1e-3, and more than 1e-3
        /// from both endpoints of Edge. Edges that only share an endpoint do not count, and neither
        /// do edges that cross without any vertex lying on the other.
        /// </summary>
        private bool Bemassung_LinieUeberscheidetSich_H(CEdge Edge, CEdge Other)
        {
            double Toleranz = 1e-3;
            foreach (CVertex Vertex in Other.Vertices)
            {
                double Abstand;
                double t;
                Edge.GetAbstand(Vertex.x, Vertex.y, out Abstand, out t);
                if (t >= 1e-6 && t <= (1 - 1e-6))
                {
                    if (Abstand < Toleranz)
                    {
                        if (Edge.p1.GetLaenge2D(Vertex) > Toleranz)
                        {
                            if (Edge.p2.GetLaenge2D(Vertex) > Toleranz)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Tests both directions, so the result does not depend on argument order.
        /// </summary>
        private bool Bemassung_LinieUeberscheidetSich(CEdge Edge1, CEdge Edge2)
        {
            if (Bemassung_LinieUeberscheidetSich_H(Edge1, Edge2))
            {
                return true;
            }
            if (Bemassung_LinieUeberscheidetSich_H(Edge2, Edge1))
            {
                return true;
            }
            return false;
        }

        private bool IsHidden(CBemassung b)
        {
            if (m_bShowAlleMasse)
            {
                return false;
            }
            else
            {
                return HiddenWegenUeberschneidung.IndexOf(b) >= 0;
            }
        }

        private bool IsHidden(CBemassungHelper b)
        {
            return IsHidden(b.b);
        }
        /// <summary>
        /// Collects every other non-null dimension in m_Bemassungen whose m_Edge overlaps the given
        /// one's m_Edge under the vertex-on-edge test; the given dimension itself is skipped by
        /// reference.
        /// </summary>
        private List<CBemassung> GetUeberschneidungen_Linien(CBemassung pBemassung)
        {
            List<CBemassung> Array = new List<CBemassung>();
            for (int index = 0; index < m_Bemassungen.Count; index++)
            {
                CBemassung b = m_Bemassungen[index];
                if (object.ReferenceEquals(b, pBemassung))
                {
                    continue;
                }
                if (b == null)
                {
                    continue;
                }
                if (Bemassung_LinieUeberscheidetSich(pBemassung.m_Edge, b.m_Edge))
                {
                    Array.Add(b);
                }
            }
            return Array;
        }
        /// <summary>
        /// Skips the helper itself, nulls, texts without a rectangle and dimensions that are
        /// already hidden, so only visible texts can cause a hide.
        /// </summary>
        private List<CBemassungHelper> GetUeberschneidungen_Texte(CBemassungHelper pBemassungHelper)
        {
            List<CBemassungHelper> Array = new List<CBemassungHelper>();
            for (int i = 0; i < BemassungHelperArray.Count; i++)
            {
                CBemassungHelper b = BemassungHelperArray[i];
                if (object.ReferenceEquals(b, pBemassungHelper))
                {
                    continue;
                }
                if (b == null)
                {
                    continue;
                }
                if ((b.TextObject == null) || (b.TextObject.m_DrawRect == null))
                {
                    continue;
                }
                if (IsHidden(b))
                {
                    continue;
                }
                if (Bemassung_TextUeberscheidetSich(pBemassungHelper.TextObject, b.TextObject))
                {
                    Array.Add(b);
                }
            }
            return Array;
        }

        /// <summary>
        /// Goes through the helpers in list order and hides each one whose text overlaps a text
        /// that is still visible. Because hidden ones are skipped later, of two overlapping texts A
        /// then B, A is hidden and B stays visible.
        /// </summary>
        private void HideUeberschneidendeBemassungsTexte()
        {
            for (int i = 0; i < BemassungHelperArray.Count; i++)
            {
                CBemassungHelper Bemassung = BemassungHelperArray[i];
                if (Bemassung == null)
                {
                    continue;
                }
                if ((Bemassung.TextObject == null) || (Bemassung.TextObject.m_DrawRect == null))
                {
                    continue;
                }
                List<CBemassungHelper> Ueberschneidungen = GetUeberschneidungen_Texte(Bemassung);
                if (Ueberschneidungen.Count > 0)
                {
                    HiddenWegenUeberschneidung.Add(Bemassung.b);
                }
            }
        }

        /// <summary>
        /// Compares the m_Edge lengths with a tolerance of 1e-3; used as the Sort comparison below.
        /// </summary>
        private static int CompareLaenge(CBemassung Item1, CBemassung Item2)
        {
            return CCompare.Compare(Item1.m_Edge.GetLaenge(), Item2.m_Edge.GetLaenge(), 1e-03);
        }
        /// <summary>
        /// For each dimension whose line overlaps others, it takes the group of overlapping
        /// dimensions plus itself in CompareLaenge order. Each member's step becomes the previous
        /// member's step plus one. If the order is A, B, C and A has step 1, then B gets 2 and C
        /// gets 3. A later dimension can raise steps that an earlier round already set.
        /// </summary>
        protected virtual void AusseinanderziehenBemassungsLinien()
        {
            for (int index = 0; index < m_Bemassungen.Count; index++)
            {
                CBemassung b = m_Bemassungen[index];
                var Ueberschneidungen = GetUeberschneidungen_Linien(b);
                if (Ueberschneidungen.Count > 0)
                {
                    Ueberschneidungen.Add(b);
                    Ueberschneidungen.Sort(CompareLaenge);
                    for (int i = 1; i < Ueberschneidungen.Count; i++)
                    {
                        Ueberschneidungen[i].AbstandInFontHoehe = Ueberschneidungen[i - 1].AbstandInFontHoehe + 1;
                    }
                }
            }
        }
        private bool EsGibtLaengeresMass(double Laenge, List<CBemassungHelper> Array)
        {
            foreach (CBemassungHelper b in Array)
            {
                if (CCompare.Compare(b.b.m_Edge.GetLaenge(), Laenge, 1e-03) > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the cached step for this dimension. On the first request it caches the
        /// dimension's own AbstandInFontHoehe, so later changes to that property do not affect the
        /// current fit.
        /// </summary>
        private int GetAbstandInFontHoehe(CBemassung b)
        {
            int result;
            if (m_AbstandInFontHoehe.TryGetValue(b, out result))
            {
                return result;
            }
            SetAbstandInFontHoehe(b, b.AbstandInFontHoehe);
            return b.AbstandInFontHoehe;
        }
        private void SetAbstandInFontHoehe(CBemassung b, int AbstandInFontHoehe)
        {
            m_AbstandInFontHoehe[b] = AbstandInFontHoehe;
        }
        private void IncrementAbstandInFontHoehe(CBemassung b)
        {
            SetAbstandInFontHoehe(b, GetAbstandInFontHoehe(b) + 1);
        }

        /// <summary>
        /// Searches for a scale that fits the drawing into 90 percent of the canvas. A zero target
        /// size returns with an empty rectangle and the scale left unset. An empty drawing returns
        /// with the trial scale of 50.
        /// </summary>
        private void CalcScaleFuerEinpassen(int Width, int Height, ref CMinMaxRect MinMaxRect, CEinpassenValues EinpassenValues)
        {
            MinMaxRect.Clear();
            int DrawWidth = (int)(0.9 * Width);
            int DrawHeight = (int)(0.9 * Height);
            if (DrawWidth == 0)
            {
                return;
            }
            if (DrawHeight == 0)
            {
                return;
            }
            // Trial scale 50 measures the drawing once; the step cache is cleared first so
            // dimension steps are read fresh for this fit.
            EinpassenValues.CurrentScale = 50;
            m_AbstandInFontHoehe.Clear();
            CalcDrawRect(ref MinMaxRect, EinpassenValues);
            if (MinMaxRect.IsEmpty())
            {
                return;
            }

            // The worse axis sets the first correction, e.g. target 900x720 and measured 1800x900
            // give max(2, 1.25) = 2, so the scale drops from 50 to 25.
            double Faktor = Math.Max(MinMaxRect.Width / (double)DrawWidth, MinMaxRect.Height / (double)DrawHeight);
            EinpassenValues.CurrentScale = EinpassenValues.CurrentScale / Faktor;
            // Texts and dimension offsets keep a fixed pixel size at any scale, so the rectangle
            // does not shrink in proportion. The loop measures again with every dimension visible,
            // hides overlapping texts, and stops once the rectangle fits. After 10 rounds the last
            // scale stays even if it still does not fit.
            for (int i = 0; i < 10; i++)
            {
                MinMaxRect.Clear();
                HiddenWegenUeberschneidung.Clear();
                CalcDrawRect(ref MinMaxRect, EinpassenValues);
                HideUeberschneidendeBemassungsTexte();
                if ((MinMaxRect.Width <= DrawWidth) && (MinMaxRect.Height <= DrawHeight))
                {
                    break;
                }
                // When the rectangle does not fit, at least one ratio is below 1, so this factor
                // is 1.2 and each retry divides the scale by 1.2, e.g. 25 becomes about 20.83.
                Faktor = Math.Max(1.2, Math.Min((double)DrawWidth / MinMaxRect.Width, (double)DrawHeight / MinMaxRect.Height));
                EinpassenValues.CurrentScale = EinpassenValues.CurrentScale / Faktor;
            }
        }

        /// <summary>
        /// Closed path through the polygon's chain vertices in draw pixels, with even-odd fill.
        /// </summary>
        private SKPath CreateAsSKPath(CPolygon Polygon, CEinpassenValues EinpassenValues)
        {
            List<CVertex> Array = Polygon.GetPolygonZugVertices();
            SKPoint[] Values = new SKPoint[Array.Count];
            for (int index = 0; index < Array.Count; index++)
            {
                CVertex v = Array[index];
                Values[index].X = GetDrawCoordX(v.x, v.y, EinpassenValues);
                Values[index].Y = GetDrawCoordY(v.x, v.y, EinpassenValues);
            }
            SKPath SKPath = new SKPath()
            {
                FillType = SKPathFillType.EvenOdd
            };
            SKPath.AddPoly(Values, true);
            return SKPath;
        }

        protected virtual bool GetCurrentSelected(CBaseGrafikObject o)
        {
            return o.m_bSelected;
        }

        /// <summary>
        /// In dark mode, an object coloured like the window background, which GetBKColor then uses
        /// as the canvas colour, is switched to the foreground colour.
        /// </summary>
        protected virtual Color GetCurrentDrawForegroundColor(CBaseGrafikObject o)
        {
            Color _DrawObjectLineColor = o.m_CurrentDrawForegroundColor;
            if (m_bSupportDarkMode)
            {
                if (_DrawObjectLineColor == MFColors.m_ColorWindowBackground)
                {
                    _DrawObjectLineColor = MFColors.m_ColorForeground;
                }
            }
            return _DrawObjectLineColor;
        }

        /// <summary>
        /// Draws only the polygons whose selection state matches the pass. Selected ones use the
        /// GedrueckteButtons hatch. Transparent polygons and Loch polygons are skipped. The hatch
        /// is clipped to the polygon minus its Abzugsflaechen; Save and Restore keep that clip to
        /// one polygon.
        /// </summary>
        protected virtual void DrawPolygons(bool bDrawModeSelected, List<CPolygon> Polygone, SKCanvas canvas, CEinpassenValues EinpassenValues)
        {
            foreach (CPolygon v in Polygone)
            {
                if (GetCurrentSelected(v) != bDrawModeSelected)
                {
                    continue;
                }
                T_HatchStyle Style = v.Style;
                Color HatchBrushColor = GetCurrentDrawForegroundColor(v);
                if (this.GetCurrentSelected(v))
                {
                    Style = T_HatchStyle.GedrueckteButtons;
                }
                if (HatchBrushColor != Color.Transparent)
                {
                    if (Style != T_HatchStyle.Loch)
                    {
                        canvas.Save();
                        SKPath spSKPath = CreateAsSKPath(v, EinpassenValues);
                        canvas.ClipPath(spSKPath, SKClipOperation.Intersect, false);
                        List<CPolygon> Abzugsflaechen = new List<CPolygon>();
                        m_PolygonSet.GetAbzugsflaechen(v, Abzugsflaechen);
                        foreach (CPolygon v2 in Abzugsflaechen)
                        {
                            SKPath abzugSKPath = CreateAsSKPath(v2, EinpassenValues);
                            canvas.ClipPath(abzugSKPath, SKClipOperation.Difference, false);
                        }
                        canvas.DrawPath(spSKPath, CHatchBrush.CreateHatch(LineStrokeWidthInPixel, HatchBrushColor.ToSKColor(), Style));
                        canvas.Restore();
                    }
                }
            }
        }

        private void DrawLinie(CVertex p1, CVertex p2, SKPaint paintStroke, SKCanvas canvas, CEinpassenValues EinpassenValues)
        {
            int x1 = GetDrawCoordX(p1.x, p1.y, EinpassenValues);
            int y1 = GetDrawCoordY(p1.x, p1.y, EinpassenValues);
            int x2 = GetDrawCoordX(p2.x, p2.y, EinpassenValues);
            int y2 = GetDrawCoordY(p2.x, p2.y, EinpassenValues);
            canvas.DrawLine(x1, y1, x2, y2, paintStroke);
        }
        /// <summary>
        /// Draws two legs from p1, one font height halved long and at plus and minus 30 degrees,
        /// with the end points from CVertex.DrehePunkt2D. Swapping the arguments puts the head at
        /// the other end.
        /// </summary>
        private void DrawPfeilspitze(CVertex p1, CVertex p2, SKPaint paintStroke, SKCanvas canvas, CEinpassenValues EinpassenValues)
        {
            double SchenkelLaenge = GetFontSizeInMeter(EinpassenValues) / 2;
            double Winkel = 30 * Math.PI / 180.0;
            CVertex v1 = CVertex.DrehePunkt2D(p1, p2, SchenkelLaenge, -Winkel);
            CVertex v2 = CVertex.DrehePunkt2D(p1, p2, SchenkelLaenge, Winkel);
            DrawLinie(p1, v1, paintStroke, canvas, EinpassenValues);
            DrawLinie(p1, v2, paintStroke, canvas, EinpassenValues);
        }
        /// <summary>
        /// Converts the dash pattern for the given pen size into a Skia dash effect; an empty
        /// pattern returns null, which leaves the line solid.
        /// </summary>
        private SKPathEffect CreatePathEffect(float penSize, CDashLine.T_DashTyp Typ)
        {
            List<float> Pattern = CDashLine.GetPattern(penSize, Typ);
            if (Pattern.Count == 0)
            {
                return null;
            }
            float[] Intervals = new float[Pattern.Count];
            for (int i = 0; i < Pattern.Count; i++)
            {
                Intervals[i] = Pattern[i];
            }
            return SKPathEffect.CreateDash(Intervals, 0);
        }

        /// <summary>
        /// Virtual hook that supplies the line style and thickness for an edge.
        /// </summary>
        protected virtual void GetDataForDrawEdge(CEdge e, out CDashLine.T_DashTyp LinienStyle, out int Liniendicke)
        {
            LinienStyle = e.m_LinienStyle;
            Liniendicke = e.Liniendicke;
        }

        /// <summary>
        /// Draws only the edges whose selection state matches the pass. It marks both endpoints as
        /// drawn, which lets DrawVertices skip plain vertices afterwards. The paint is reused, so
        /// colour, width and dash are reset for each edge.
        /// </summary>
        public void DrawEdges(bool bDrawModeSelected, List<CEdge> Edges, SKCanvas canvas, CEinpassenValues EinpassenValues)
        {
            SKPaint paintStroke = new SKPaint()
            {
                Style = SKPaintStyle.Stroke,
                Color = GetFGColor(),
                StrokeWidth = LineStrokeWidthInPixel,
            };
            foreach (CEdge e in Edges)
            {
                if (GetCurrentSelected(e) != bDrawModeSelected)
                {
                    continue;
                }
                GetDataForDrawEdge(e, out CDashLine.T_DashTyp LinienStyle, out int Liniendicke);
                e.p1.bWurdeGezeichnet = true;
                e.p2.bWurdeGezeichnet = true;
                paintStroke.Color = GetCurrentDrawForegroundColor(e).ToSKColor();
                // Width is the thickness times the base width, but never below the base, e.g. base
                // 1.5 and thickness 3 give 4.5. Selection doubles the width up to 5 times the
                // base: 9 becomes 7.5.
                paintStroke.StrokeWidth = Math.Max(LineStrokeWidthInPixel, Liniendicke * LineStrokeWidthInPixel);
                if (GetCurrentSelected(e))
                {
                    paintStroke.StrokeWidth = Math.Min(2 * paintStroke.StrokeWidth, 5 * LineStrokeWidthInPixel);
                }
                paintStroke.PathEffect = CreatePathEffect(paintStroke.StrokeWidth, LinienStyle);
                DrawLinie(e.p1, e.p2, paintStroke, canvas, EinpassenValues);
                if (e.bDrawPfeilAmAnfang)
                {
                    DrawPfeilspitze(e.p1, e.p2, paintStroke, canvas, EinpassenValues);
                }
                if (e.bDrawPfeilAmEnde)
                {
                    DrawPfeilspitze(e.p2, e.p1, paintStroke, canvas, EinpassenValues);
                }
            }
        }

        /// <summary>
        /// Draws vertices as circles of radius 4 times the stroke width, or 3 times that when
        /// m_bDrawBig is set. A vertex is filled when it is selected, big or has materials, and
        /// outlined otherwise.
        /// </summary>
        private void DrawVertices(bool bDrawModeSelected, List<CVertex> Vertices, SKCanvas canvas, CEinpassenValues EinpassenValues)
        {
            SKPaint paintFill = new SKPaint()
            {
                Style = SKPaintStyle.Fill,
                StrokeWidth = LineStrokeWidthInPixel,
            };
            SKPaint paintStroke = new SKPaint()
            {
                Style = SKPaintStyle.Stroke,
                StrokeWidth = LineStrokeWidthInPixel
            };
            foreach (CVertex v in Vertices)
            {
                if (GetCurrentSelected(v) != bDrawModeSelected)
                {
                    continue;
                }
                // Draw coordinates are stored for every vertex of the pass, including the ones
                // skipped just below.
                v.m_DrawX = GetDrawCoordX(v.x, v.y, EinpassenValues);
                v.m_DrawY = GetDrawCoordY(v.x, v.y, EinpassenValues);
                // A plain vertex that an edge already drew through is not drawn again; DrawEdges
                // must therefore run before this method.
                if (v.bWurdeGezeichnet && !GetCurrentSelected(v) && !v.m_bDrawBig && v.m_MaterialArray.GetList().Count == 0)
                {
                    continue;
                }

                paintStroke.Color = paintFill.Color = GetCurrentDrawForegroundColor(v).ToSKColor();
                float penSize = 4f * LineStrokeWidthInPixel;
                if (v.m_bDrawBig)
                {
                    penSize = 3f * penSize;
                }
                SKPath skPathVertex = new SKPath();
                skPathVertex.AddCircle(v.m_DrawX, v.m_DrawY, penSize);
                bool IstGefuellterKreis = GetCurrentSelected(v) || v.m_bDrawBig || v.m_MaterialArray.GetList().Count > 0;
                canvas.DrawPath(skPathVertex, (IstGefuellterKreis) ? paintFill : paintStroke);
            }
        }
        /// <summary>
        /// With the turn on, a text at 90 degrees becomes 0, a text at 0 becomes 90, and any other
        /// angle gets 90 degrees added; the comparisons use a tolerance of 1e-3.
        /// </summary>
        private double GetWinkel(CTextObject t)
        {
            if (m_bDrehe90Grad)
            {
                if (0 == CCompare.Compare(t.m_WinkelInRadian, 0.5 * Math.PI, 1e-03))
                {
                    return 0;
                }
                else if (0 == CCompare.Compare(t.m_WinkelInRadian, 0, 1e-03))
                {
                    return 0.5 * Math.PI;
                }
                else
                {
                    return t.m_WinkelInRadian + 0.5 * Math.PI;
                }
            }
            else
            {
                return t.m_WinkelInRadian;
            }
        }

        /// <summary>
        /// Rectangle of a text around its mapped anchor. A graphic element is a square twice the
        /// height of "F", starting at the anchor.
        /// </summary>
        private CRect2D_Int CalcDrawRect(CTextObject t, SKPaint paintText, bool bBeachteRotation, CEinpassenValues EinpassenValues)
        {
            int DrawX = GetDrawCoordX(t.x, t.y, EinpassenValues);
            int DrawY = GetDrawCoordY(t.x, t.y, EinpassenValues);
            if (t.m_IstGrafikElement)
            {
                int GrafikElementHoehe = (int)(0.5 + SkiaHelper.MeasureText("F", paintText).Height);
                return new CRect2D_Int(DrawX, DrawY, DrawX + 2 * GrafikElementHoehe, DrawY + 2 * GrafikElementHoehe);
            }

            string[] AllLines = GetTextLines(t);

            SKRect rt = new SKRect();
            float LineHeight = SkiaHelper.MeasureText("Äy", paintText).Height;
            // Multi-line texts grow by one "Äy" height per extra line, upward when the first
            // line's top lies above the baseline and downward otherwise. The width becomes the
            // widest line measured.
            for (int LineIndex = 0; LineIndex < AllLines.Length; LineIndex++)
            {
                if (LineIndex == 0)
                {
                    rt = SkiaHelper.MeasureText(AllLines[LineIndex], paintText);
                }
                else
                {
                    var rt2 = SkiaHelper.MeasureText(AllLines[LineIndex], paintText);
                    if (rt.Top < 0)
                    {
                        rt.Top -= LineHeight;
                    }
                    else
                    {
                        rt.Bottom += LineHeight;
                    }
                    rt.Right = rt.Left + Math.Max(rt2.Width, rt.Width);
                }
            }

            CRect2D_Int RotatedDrawRect = new CRect2D_Int();
            // Places the measured box about the anchor using the absolute centre offsets of the
            // measured bounds.
            RotatedDrawRect.left = (int)(DrawX - Math.Abs(rt.MidX));
            RotatedDrawRect.top = (int)(DrawY - Math.Abs(rt.MidY));
            RotatedDrawRect.right = RotatedDrawRect.left + (int)rt.Width;
            RotatedDrawRect.bottom = RotatedDrawRect.top + (int)rt.Height;
            // When rotation is counted and the angle is above 45 degrees, width and height swap
            // about the centre, e.g. a 100x20 box centred at (200, 300) becomes left 190, top 250,
            // right 210, bottom 350.
            if (bBeachteRotation)
            {
                if (GetWinkel(t) > 0.25 * Math.PI)
                {
                    CRect2D_Int RotatedDrawRect_old = new CRect2D_Int(RotatedDrawRect);
                    RotatedDrawRect.left = RotatedDrawRect_old.MidX - RotatedDrawRect_old.Height / 2;
                    RotatedDrawRect.top = RotatedDrawRect_old.MidY - RotatedDrawRect_old.Width / 2;
                    RotatedDrawRect.right = RotatedDrawRect_old.MidX + RotatedDrawRect_old.Height / 2;
                    RotatedDrawRect.bottom = RotatedDrawRect_old.MidY + RotatedDrawRect_old.Width / 2;
                }
            }
            return RotatedDrawRect;
        }
        /// <summary>
        /// Maps a draw point through the canvas matrix, which includes the text rotation, and then
        /// back to object coordinates.
        /// </summary>
        private CVertex MapPoint(SKMatrix Matrix, int DrawX, int DrawY, CEinpassenValues EinpassenValues)
        {
            SKPoint p = Matrix.MapPoint(DrawX, DrawY);
            return new CVertex()
            {
                x = GetObjectCoordX(p.X, p.Y, EinpassenValues),
                y = GetObjectCoordY(p.X, p.Y, EinpassenValues),
            };
        }

        /// <summary>
        /// Splits on CRLF, otherwise on CR, otherwise on LF. Null, empty or single-line text
        /// returns a one-element array holding that same value.
        /// </summary>
        private static string[] GetTextLines(CTextObject t)
        {
            if (!string.IsNullOrEmpty(t.m_Text))
            {
                if (t.m_Text.Contains("\r\n"))
                {
                    return t.m_Text.Replace("\r\n", "\n").Split('\n');
                }
                else if (t.m_Text.Contains("\r"))
                {
                    return t.m_Text.Split('\r');
                }
                else if (t.m_Text.Contains("\n"))
                {
                    return t.m_Text.Split('\n');
                }
            }
            return new string[] { t.m_Text };
        }
        /// <summary>
        /// Draws only the texts whose selection state matches the pass. Each text is drawn with the
        /// canvas rotated about its box centre, using the unrotated box.
        /// </summary>
        protected virtual void DrawTextObjects(bool bDrawModeSelected, List<CTextObject> TextObjects, SKCanvas canvas, CEinpassenValues EinpassenValues)
        {
            SKPaint paintText = GetPaintText();
            foreach (CTextObject t in TextObjects)
            {
                if (GetCurrentSelected(t) != bDrawModeSelected)
                {
                    continue;
                }

                CRect2D_Int DrawRect = CalcDrawRect(t, paintText, false, EinpassenValues);

                paintText.Color = GetCurrentDrawForegroundColor(t).ToSKColor();
                canvas.RotateRadians((float)GetWinkel(t), DrawRect.MidX, DrawRect.MidY);
                // A graphic element draws an "F", a diagonal line from the box's top-left corner
                // and a filled triangle at that corner, all sized by the height of "F".
                if (t.m_IstGrafikElement)
                {
                    SKRect F_Height = SkiaHelper.MeasureText("F", paintText);
                    canvas.DrawText("F", DrawRect.left + F_Height.Height, DrawRect.bottom, paintText);
                    SKPaint paintStroke = new SKPaint()
                    {
                        Style = SKPaintStyle.Stroke,
                        StrokeWidth = LineStrokeWidthInPixel,
                    };
                    paintStroke.Color = paintText.Color;
                    canvas.DrawLine(DrawRect.left, DrawRect.top, DrawRect.left + F_Height.Height, DrawRect.top + F_Height.Height, paintStroke);
                    paintStroke.Style = SKPaintStyle.Fill;
                    List<SKPoint> Arrow = new List<SKPoint>();
                    Arrow.Add(new SKPoint(DrawRect.left, DrawRect.top));
                    Arrow.Add(new SKPoint(DrawRect.left + 0.4f * F_Height.Height, DrawRect.top + 0.7f * F_Height.Height));
                    Arrow.Add(new SKPoint(DrawRect.left + 0.7f * F_Height.Height, DrawRect.top + 0.4f * F_Height.Height));
                    SKPath skpathArrow = new SKPath()
                    {
                        FillType = SKPathFillType.EvenOdd
                    };
                    skpathArrow.AddPoly(Arrow.ToArray(), true);
                    canvas.DrawPath(skpathArrow, paintStroke);
                }
                else
                {
                    string[] AllLines = GetTextLines(t);
                    // Lines are drawn from the last one upward: the last line sits on the box
                    // bottom and each earlier line is one "Äy" height higher.
                    float ypos = DrawRect.bottom;
                    float LineHeight = SkiaHelper.MeasureText("Äy", paintText).Height;
                    for (int LineIndex = AllLines.Length - 1; LineIndex >= 0; LineIndex--)
                    {
                        canvas.DrawText(AllLines[LineIndex], DrawRect.left, ypos, paintText);
                        SkiaHelper.MeasureText(AllLines[LineIndex], paintText);
                        ypos -= LineHeight;
                    }
                }
                // Stores the four corners of the rotated box in object coordinates as a four-edge
                // polygon on the text.
                t.m_LastDrawRect = new CPolygon();
                {
                    CVertex p1 = MapPoint(canvas.TotalMatrix, DrawRect.left, DrawRect.top, EinpassenValues);
                    CVertex p2 = MapPoint(canvas.TotalMatrix, DrawRect.right, DrawRect.top, EinpassenValues);
                    CVertex p3 = MapPoint(canvas.TotalMatrix, DrawRect.right, DrawRect.bottom, EinpassenValues);
                    CVertex p4 = MapPoint(canvas.TotalMatrix, DrawRect.left, DrawRect.bottom, EinpassenValues);
                    t.m_LastDrawRect.Edges.Add(new CEdge(p1, p2));
                    t.m_LastDrawRect.Edges.Add(new CEdge(p2, p3));
                    t.m_LastDrawRect.Edges.Add(new CEdge(p3, p4));
                    t.m_LastDrawRect.Edges.Add(new CEdge(p4, p1));
                }

                // Resets to the identity matrix, which removes this text's rotation and also any
                // transform set on the canvas before.
                canvas.ResetMatrix();
            }
        }
        /// <summary>
        /// Builds the dimensions' drawing objects without touching the helper list, then draws
        /// their edges and texts for one selection pass.
        /// </summary>
        protected void DrawBemassung(bool bDrawModeSelected, List<CBemassung> Bemassungen, SKCanvas canvas, CEinpassenValues EinpassenValues)
        {
            List<CEdge> DrawingEdges = new List<CEdge>();
            List<CTextObject> DrawingTextObjects = new List<CTextObject>();
            AddDrawingObjects_ForDraw(Bemassungen, DrawingEdges, DrawingTextObjects, EinpassenValues);
            DrawEdges(bDrawModeSelected, DrawingEdges, canvas, EinpassenValues);
            DrawTextObjects(bDrawModeSelected, DrawingTextObjects, canvas, EinpassenValues);
        }

        /// <summary>
        /// Measures only the vertex bounds with fresh fit values and the turn off. The turn is
        /// switched on when the drawing's orientation differs from the canvas, e.g. canvas 800x600
        /// with a drawing 2 wide and 10 high. When turning is not allowed, the flag keeps its
        /// current value.
        /// </summary>
        private void SetDrehe90GradBeiBedarf(int DrawWidth, int DrawHeight)
        {
            if (!m_bDarfPolygonSetDrehenZumEinpassen)
            {
                return;
            }
            CMinMaxRect MinMaxRect = new CMinMaxRect();
            m_bDrehe90Grad = false;
            CEinpassenValues EinpassenValues = new CEinpassenValues();
            CalcDrawRect(m_PolygonSet.Vertices, ref MinMaxRect, EinpassenValues);

            bool bPageHorizontal = DrawWidth > DrawHeight;
            bool bDrawObjectHorizontal = MinMaxRect.Width > MinMaxRect.Height;

            if (bPageHorizontal != bDrawObjectHorizontal)
            {
                m_bDrehe90Grad = true;
            }
        }

        /// <summary>
        /// Returns false as soon as any text measures wider or taller than the canvas, and true for
        /// an empty list.
        /// </summary>
        private bool TextDimensionPasst(List<string> Texte, SKPaint paintText, int CanvasWidth, int CanvasHeight)
        {
            foreach (string s in Texte)
            {
                SKRect r = SkiaHelper.MeasureText(s, paintText);
                if (r.Width > CanvasWidth)
                {
                    return false;
                }
                if (r.Height > CanvasHeight)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Order matters. The turn is decided first because every mapping depends on it. AutoPos
        /// copies are made and spread apart before the scale search, so their steps count in the
        /// bounds.
        /// </summary>
        private CEinpassenValues OnEinpassen(int CanvasWidth, int CanvasHeight)
        {
            CEinpassenValues EinpassenValues = new CEinpassenValues();

            SetDrehe90GradBeiBedarf(CanvasWidth, CanvasHeight);

            CMinMaxRect MinMaxRect = new CMinMaxRect();

            // The copies are rebuilt on every fit; in any mode other than AutoPos this list stays
            // empty.
            m_Bemassungen.Clear();
            if (m_ShowBemassung == T_ShowBemassung.AutoPos)
            {
                foreach (CBemassung b in m_PolygonSet.Bemassung)
                {
                    m_Bemassungen.Add(b.NewBemassung());
                }
                AusseinanderziehenBemassungsLinien();
            }

            CalcScaleFuerEinpassen(CanvasWidth, CanvasHeight, ref MinMaxRect, EinpassenValues);

            // Centres the measured bounds, e.g. left 30, width 900 and canvas 1000 give a
            // translation of -30 + 50 = 20.
            EinpassenValues.DrawTranslationX = -MinMaxRect.left + (CanvasWidth - MinMaxRect.Width) / 2;
            EinpassenValues.DrawTranslationY = -MinMaxRect.top + (CanvasHeight - MinMaxRect.Height) / 2;

            return EinpassenValues;
        }
        protected virtual Color GetBKColor()
        {
            if (!m_bSupportDarkMode)
            {
                return Color.White;
            }
            else
            {
                return MFColors.m_ColorWindowBackground;
            }
        }

        /// <summary>
        /// The first paint, or a change in pixel size, clears the cached fit before the real paint
        /// handler runs.
        /// </summary>
        private void SkiaCtrl_PaintSurface_Main(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;

            if (
                (!InitialWidth.HasValue) || (!InitialHeight.HasValue)
                || (InitialWidth.Value != info.Width) || (InitialHeight.Value != info.Height)
                )
            {
                ClearEinpassenValues();
                InitialWidth = info.Width;
                InitialHeight = info.Height;
            }
            SkiaCtrl_PaintSurface(sender, args);
        }

        /// <summary>
        /// Sets the font and stroke sizes, clears the background and fits once per size. It then
        /// draws the set, followed by the dimensions, unselected before selected so that selected
        /// ones lie on top.
        /// </summary>
        protected virtual void SkiaCtrl_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            // Without a DPI view the font size keeps its previous value (0 at first) and is only
            // capped below.
            if (m_XamarinFormsViewForDPI != null)
            {
                double Hoehe = m_XamarinFormsViewForDPI.Height;
                FontSizeInPixel = (float)(m_XamarinFormsViewForDPI_UmrechnungsFaktorHoehe * Hoehe / m_DPIFaktor);
            }

            // Caps the font at one twentieth of the smaller pixel side using integer division,
            // e.g. 800x600 gives at most 30.
            FontSizeInPixel = Math.Min(FontSizeInPixel, (float)Math.Min(info.Width / 20, info.Height / 20));

            LineStrokeWidthInPixel = Math.Max(1, FontSizeInPixel / 20);

            canvas.Clear(GetBKColor().ToSKColor());
            if (m_PolygonSet == null)
            {
                return;
            }
            int CanvasWidth = info.Width;
            int CanvasHeight = info.Height;

            // Reuses the cached fit, so scale, turn and hidden dimensions change only after the
            // cache is cleared.
            CEinpassenValues EinpassenValues = GetEinpassenValues(this);
            if (EinpassenValues == null)
            {
                EinpassenValues = OnEinpassen(CanvasWidth, CanvasHeight);
                SetEinpassenValues(this, EinpassenValues);
            }

            if (OnHiddenBemassungen != null)
            {
                OnHiddenBemassungen(this, HiddenWegenUeberschneidung.Count > 0);
            }

            DrawPolygonSet(canvas, m_PolygonSet, EinpassenValues);
            DrawBemassungen(false, canvas, EinpassenValues);
            DrawBemassungen(true, canvas, EinpassenValues);
        }

        protected void DrawBemassungAlle(List<CBemassung> Bemassungen, SKCanvas canvas, CEinpassenValues EinpassenValues)
        {
            DrawBemassung(false, Bemassungen, canvas, EinpassenValues);
            DrawBemassung(true, Bemassungen, canvas, EinpassenValues);
        }

        /// <summary>
        /// Direkt draws the set's own dimensions; other modes draw the fitted copies.
        /// </summary>
        protected void DrawBemassungen(bool bDrawModeSelected, SKCanvas canvas, CEinpassenValues EinpassenValues)
        {
            if (m_ShowBemassung == T_ShowBemassung.Direkt)
            {
                DrawBemassung(bDrawModeSelected, m_PolygonSet.Bemassung, canvas, EinpassenValues);
            }
            else
            {
                DrawBemassung(bDrawModeSelected, m_Bemassungen, canvas, EinpassenValues);
            }
        }

        /// <summary>
        /// Resets the drawn flags, then draws polygons, edges, vertices and texts in that order, so
        /// later kinds lie on top. Each kind has an unselected pass and then a selected pass.
        /// </summary>
        protected void DrawPolygonSet(SKCanvas canvas, CPolygonSet ps, CEinpassenValues EinpassenValues)
        {
            foreach(CVertex v in ps.Vertices)
            {
                v.bWurdeGezeichnet = false;
            }
            foreach(CEdge e in ps.Edges)
            {
                e.bWurdeGezeichnet = false;
            }
            DrawPolygons(false, ps.Polygone, canvas, EinpassenValues);
            DrawPolygons(true, ps.Polygone, canvas, EinpassenValues);
            DrawEdges(false, ps.Edges, canvas, EinpassenValues);
            DrawEdges(true, ps.Edges, canvas, EinpassenValues);
            DrawVertices(false, ps.Vertices, canvas, EinpassenValues);
            DrawVertices(true, ps.Vertices, canvas, EinpassenValues);
            DrawTextObjects(false, ps.TextObjects, canvas, EinpassenValues);
            DrawTextObjects(true, ps.TextObjects, canvas, EinpassenValues);
        }

        /// <summary>
        /// By default it drops the fit, and with it any pinch/pan zoom, before repainting. Passing
        /// false repaints using the cached values.
        /// </summary>
        public virtual void Invalidate(bool bErneutEinpassen = true)
        {
            if (bErneutEinpassen)
            {
                ClearEinpassenValues();
            }
            InvalidateSurface();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }

        /// <summary>
        /// Refits on the next paint. With the flag on, no dimension is hidden, so all of them count
        /// in the scale search and are drawn.
        /// </summary>
        public void SetShowAlleMasse(bool bShow)
        {
            m_bShowAlleMasse = bShow;
            Invalidate();
        }
        public bool GetShowAlleMasse()
        {
            return m_bShowAlleMasse;
        }

        protected virtual void OnTouchPressed(List<CBaseGrafikObject> Found)
        {
        }

        /// <summary>
        /// A move starts once the finger travels one font height in pixels, e.g. with font 20 a
        /// move of (12, 16) is exactly 20 and starts.
        /// </summary>
        protected virtual bool CanStartMoveAction(Point p1, Point p2)
        {
            return Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2)) >= this.FontSizeInPixel;
        }

        private bool IsTouchPressed(CBaseGrafikObject v, double x, double y, double QuadratAbstand)
        {
            return v.PointInObject(x, y, QuadratAbstand, m_PolygonSet);
        }

        /// <summary>
        /// Searches from the end of the list, which is the last drawn and so top-most object. In
        /// only-last-recent mode it stops at the first hit.
        /// </summary>
        private void AddToFound<T>(List<T> Src, List<CBaseGrafikObject> Found, double TouchObjCoordX, double TouchObjCoordY, double QuadratAbstand, bool bFindOnlyLastRecent) where T : CBaseGrafikObject
        {
            for (int index = Src.Count - 1; index >= 0; index--)
            {
                T v = Src[index];
                if (IsTouchPressed(v, TouchObjCoordX, TouchObjCoordY, QuadratAbstand))
                {
                    Found.Add(v);
                    if (bFindOnlyLastRecent)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Virtual so subclasses can add further sets to hit testing.
        /// </summary>
        protected virtual void GetAllPolygonSetsForGetObjectsAt(List<CPolygonSet> Array)
        {
            Array.Add(m_PolygonSet);
        }

        protected List<CBaseGrafikObject> GetObjectsAt_FindOnlyLastRecent(Point Location)
        {
            return GetObjectsAt_H(Location, true);
        }

        /// <summary>
        /// The touch tolerance is one font height in object units, passed squared, e.g. 0.4 becomes
        /// 0.16. Returns an empty list before the first fit.
        /// </summary>
        protected List<CBaseGrafikObject> GetObjectsAt_H(Point Location, bool bFindOnlyLastRecent)
        {
            List<CBaseGrafikObject> Found = new List<CBaseGrafikObject>();
            CEinpassenValues EinpassenValues = GetEinpassenValues(this);
            if (EinpassenValues == null)
            {
                return Found;
            }
            double TolleranzInMeter = GetFontSizeInMeter(EinpassenValues);
            double QuadratAbstand = TolleranzInMeter * TolleranzInMeter;
            double TouchObjCoordX = GetObjectCoordX(Location.X, Location.Y, EinpassenValues);
            double TouchObjCoordY = GetObjectCoordY(Location.X, Location.Y, EinpassenValues);

            List<CPolygonSet> AllPolygonSets = new List<CPolygonSet>();
            GetAllPolygonSetsForGetObjectsAt(AllPolygonSets);
            // Priority order: texts, then vertices, then dimensions and edges together, then
            // polygons. Each group is tried only while nothing has been found, and later sets are
            // searched only if earlier ones found nothing. Dimensions are tested from the set's
            // own list, not the fitted copies.
            foreach (CPolygonSet ps in AllPolygonSets)
            {
                if (m_bSupportClick_TextObjects && Found.Count == 0)
                {
                    AddToFound(ps.TextObjects, Found, TouchObjCoordX, TouchObjCoordY, QuadratAbstand, bFindOnlyLastRecent);
                }
                if (m_bSupportClick_Vertices && Found.Count == 0)
                {
                    AddToFound(ps.Vertices, Found, TouchObjCoordX, TouchObjCoordY, QuadratAbstand, bFindOnlyLastRecent);
                }
                if (Found.Count == 0)
                {
                    if (m_bSupportClick_Bemassung)
                    {
                        AddToFound(ps.Bemassung, Found, TouchObjCoordX, TouchObjCoordY, QuadratAbstand, bFindOnlyLastRecent);
                    }
                    if (m_bSupportClick_Edges)
                    {
                        AddToFound(ps.Edges, Found, TouchObjCoordX, TouchObjCoordY, QuadratAbstand, bFindOnlyLastRecent);
                    }
                }
                if (m_bSupportClick_Polygone && Found.Count == 0)
                {
                    AddToFound(ps.Polygone, Found, TouchObjCoordX, TouchObjCoordY, QuadratAbstand, bFindOnlyLastRecent);
                }
            }
            return Found;
        }

        protected virtual void ResetAfterDblClick()
        {
            m_PolygonSet.DeselectAll();
            Invalidate();
        }

        /// <summary>
        /// Works only with pinch/pan support. It deselects everything and refits, which also
        /// discards any zoom.
        /// </summary>
        protected override bool OnNewTouchAction_DblClick(Point Location)
        {
            if (!m_bSupportPinchPan)
            {
                return false;
            }
            ResetAfterDblClick();
            return true;
        }

        /// <summary>
        /// Reports the top-most object under the finger, or an empty list, to the virtual
        /// OnTouchPressed.
        /// </summary>
        protected override void OnNewTouchAction_Select_Done(Point Location)
        {
            List<CBaseGrafikObject> Found = GetObjectsAt_FindOnlyLastRecent(Location);
            OnTouchPressed(Found);
        }

        /// <summary>
        /// Writes the zoom fields on the cached fit and repaints without refitting, so the values
        /// persist until the next refit. Nothing happens before the first fit.
        /// </summary>
        public void SetPinchPan(double x, double y, double zoom)
        {
            CEinpassenValues EinpassenValues = GetEinpassenValues(this);
            if (EinpassenValues != null)
            {
                EinpassenValues.m_ZoomTranslationX = x;
                EinpassenValues.m_ZoomTranslationY = y;
                EinpassenValues.m_Zoom = zoom;
                InvalidateSurface();
            }
        }

        /// <summary>
        /// Fit values captured when a pinch/pan starts. Later gesture deltas are applied to this
        /// snapshot, so dx, dy and zoom are totals since the start, e.g. start zoom 1.5 and gesture
        /// zoom 2 give 3.
        /// </summary>
        private CEinpassenValues m_StartPinchPan = null;

        protected override void OnNewTouchAction_PinchPan_Enter()
        {
            CEinpassenValues EinpassenValues = GetEinpassenValues(this);
            if (EinpassenValues != null)
            {
                m_StartPinchPan = EinpassenValues.Clone();
            }
        }
        /// <summary>
        /// Restores the zoom and translation saved at the gesture start and drops the snapshot.
        /// </summary>
        protected override void OnNewTouchAction_PinchPan_Cancel()
        {
            if (m_StartPinchPan != null)
            {
                SetPinchPan(m_StartPinchPan.m_ZoomTranslationX, m_StartPinchPan.m_ZoomTranslationY, m_StartPinchPan.m_Zoom);
                m_StartPinchPan = null;
            }
        }
        protected override void OnNewTouchAction_DoPinchPan(double dx, double dy, double zoom)
        {
            if (m_StartPinchPan != null)
            {
                SetPinchPan(m_StartPinchPan.m_ZoomTranslationX + dx, m_StartPinchPan.m_ZoomTranslationY + dy, m_StartPinchPan.m_Zoom * zoom);
            }
        }


        /// <summary>
        /// Uses the shared selection colour.
        /// </summary>
        public void ZeichneFadenkreuz(SKCanvas canvas, int x, int y)
        {
            ZeichneFadenkreuz(canvas, x, y, CBaseGrafikObject.m_SelectedColor);
        }

        public SKPaint GetSKPaintFadenkreuz(Color clr)
        {
            return new SKPaint()
            {
                Style = SKPaintStyle.Stroke,
                StrokeWidth = LineStrokeWidthInPixel,
                Color = clr.ToSKColor()
            };

        }

        public void ZeichneFadenkreuz(SKCanvas canvas, int x, int y, Color clr)
        {
            ZeichneFadenkreuz(canvas, x, y, GetSKPaintFadenkreuz(clr));
        }

        /// <summary>
        /// Draws a circle with a radius of one font height, plus a cross through its centre.
        /// </summary>
        public void ZeichneFadenkreuz(SKCanvas canvas, int x, int y, SKPaint paintStroke)
        {
            SKPath path = new SKPath();
            float Radius = FontSizeInPixel;
            path.AddCircle(x, y, Radius);
            path.MoveTo(x - Radius, y);
            path.LineTo(x + Radius, y);
            path.MoveTo(x, y - Radius);
            path.LineTo(x, y + Radius);
            canvas.DrawPath(path, paintStroke);
        }

        /// <summary>
        /// Draws another set shifted by the given offsets in object units with the current cached
        /// fit, then restores the previous offsets.
        /// </summary>
        public void RelDrawPolygonSet(SKCanvas canvas, CPolygonSet ps, double xIncr, double yIncr)
        {
            CEinpassenValues EinpassenValues = GetEinpassenValues(this);
            double tmpX = m_IncrObjCoordX;
            double tmpY = m_IncrObjCoordY;
            m_IncrObjCoordX = xIncr;
            m_IncrObjCoordY = yIncr;
            DrawPolygonSet(canvas, ps, EinpassenValues);
            m_IncrObjCoordX = tmpX;
            m_IncrObjCoordY = tmpY;
        }

        protected virtual void OnChangedPolygonSet()
        {
        }

        /// <summary>
        /// Acts only when the mode changes; with bMitEinpassen false it repaints with the old fit.
        /// </summary>
        public void ShowBemassung(T_ShowBemassung Option, bool bMitEinpassen = true)
        {
            if (m_ShowBemassung != Option)
            {
                m_ShowBemassung = Option;
                Invalidate(bMitEinpassen);
            }
        }
        public T_ShowBemassung GetShowBemassung()
        {
            return m_ShowBemassung;
        }
    }
}
