/*
 * Draws a cyclic selection wheel on a SkiaSharp canvas whose rows come from a CWheelPickerData
 * source, and lets the user drag or flick it to change the centered index. The data classes supply
 * the entry count, the row text and the number of extra rows on each side. CWheelPickerBase uses
 * these to size rows from the canvas height, paints the visible window with wrapped indices, and
 * turns touch events into index changes and pixel offsets. A drag sets the index directly from the
 * pan distance, while a fast release starts a stepped, slowing animation that the next press
 * cancels. CWheelPicker wraps the canvas in a ContentView that hosts the touch effect, sets the
 * height and forwards index changes.
 */
namespace ObbeNex.Controls
{
    using System;
    using System.Collections.Generic;
    using Xamarin.Forms;
    using SkiaSharp;
    using SkiaSharp.Views.Forms;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using System.Threading;
    using Base;
    using TouchTracking;

    /// <summary>
    /// Source of the wheel rows: GetMaxCount is the number of entries the index wraps over, GetText
    /// is the label for an index from 0 to count-1, and GetZusatzZeilenAnzahlAussen is the number
    /// of rows shown above and below the center, 1 by default, which gives three visible rows.
    /// </summary>
    public abstract class CWheelPickerData
    {
        public abstract int GetMaxCount();
        public abstract string GetText(int Index);
        public virtual int GetZusatzZeilenAnzahlAussen()
        {
            return 1;
        }
    }

    /// <summary>
    /// Numeric rows: entry Index shows Index plus the start value, formatted with the format
    /// string, e.g. start 5, index 2 and format "0" give "7".
    /// </summary>
    public class CWheelPickerData_Int : CWheelPickerData
    {
        protected int m_nCount;
        protected int m_StartWert;
        protected string m_Format;

        public CWheelPickerData_Int(int _nCount, string _Format, int _StartWert = 0)
        {
            m_nCount = _nCount;
            m_StartWert = _StartWert;
            m_Format = _Format;
        }

        public override int GetMaxCount()
        {
            return m_nCount;
        }
        public override string GetText(int Index)
        {
            return (Index + m_StartWert).ToString(m_Format);
        }
    }
    /// <summary>
    /// Two-digit, zero-padded rows ("00") starting at 0, with two extra rows on each side, so five
    /// rows are visible.
    /// </summary>
    public class CWheelPickerData_HourMinute : CWheelPickerData_Int
    {
        public CWheelPickerData_HourMinute(int _Count) : base(_Count, "00", 0)
        {
        }
        public override int GetZusatzZeilenAnzahlAussen()
        {
            return 2;
        }
    }
    /// <summary>
    /// 24 entries labeled "00" to "23".
    /// </summary>
    public class CWheelPickerData_Hour : CWheelPickerData_HourMinute
    {
        public CWheelPickerData_Hour() : base(24)
        {
        }
    }
    /// <summary>
    /// 60 entries labeled "00" to "59".
    /// </summary>
    public class CWheelPickerData_Minute : CWheelPickerData_HourMinute
    {
        public CWheelPickerData_Minute() : base(60)
        {
        }
    }
    public class CWheelPickerData_Month : CWheelPickerData
    {
        public override int GetMaxCount()
        {
            return 12;
        }

        /// <summary>
        /// Passes a 1-based month number, so index 0 asks for month 1.
        /// </summary>
        public override string GetText(int Index)
        {
            return T_Datum.GetMonatAlsLangtext(Index + 1);
        }
    }
    public class CWheelPickerData_Year : CWheelPickerData_Int
    {
        const int Bereich = 100;

        /// <summary>
        /// Spans 201 years: the current year sits at index 100, with 100 years before and after it.
        /// The first year is returned through the ref parameter so that callers can convert between
        /// index and year.
        /// </summary>
        public CWheelPickerData_Year(ref int ErstesJahrInListe) : base(1 + 2 * Bereich, "0000", T_Datum.Now.Jahr - Bereich)
        {
            ErstesJahrInListe = m_StartWert;
        }
    }

    public class CWheelPickerBase : SKCanvasView
    {
        // Sind die Elemente auf Vorder und Rückseite nicht sichtbar
        public int ZusatzZeilen { get { return m_Data.GetZusatzZeilenAnzahlAussen(); } }

        /// <summary>
        /// The center row plus ZusatzZeilen on each side, e.g. 2 extra rows give 5.
        /// </summary>
        public int GesamtZeilen { get { return 2 * ZusatzZeilen + 1; } }

        /// <summary>
        /// Raised with the centered index on every qualifying drag move and after each animated
        /// step; the animation raises it through the main thread.
        /// </summary>
        public event EventHandler<int> OnChangedIndex;

        /// <summary>
        /// The touch effect is attached to _TouchEffectsContainer, not to the canvas itself, and it
        /// is added right away.
        /// </summary>
        public CWheelPickerBase(View _TouchEffectsContainer, int _nCurIndex, CWheelPickerData _Data)
        {
            m_TouchEffectsContainer = _TouchEffectsContainer;
            m_Data = _Data;
            m_nCurIndex = _nCurIndex;
            VerticalOptions = LayoutOptions.FillAndExpand;
            HorizontalOptions = LayoutOptions.FillAndExpand;

            PaintSurface += SkiaCtrl_PaintSurface;

            m_TouchEffekt = new TouchEffectSkia(this);
            m_TouchEffekt.TouchAction += OnTouchAction;
            AddTouchEffekt();
        }



        /// <summary>
        /// Sets the centered index without raising OnChangedIndex and requests a repaint.
        /// </summary>
        public void SetNewIndex(int NewIndex)
        {
            m_nCurIndex = NewIndex;
            this.InvalidateSurface();
        }

        public void AddTouchEffekt()
        {
            // Adds the effect only if it is not already in the container's list, so repeated calls
            // do not register it twice.
            if (m_TouchEffectsContainer.Effects.IndexOf(m_TouchEffekt) < 0)
            {
                m_TouchEffectsContainer.Effects.Add(m_TouchEffekt);
            }
        }

        public void RemoveTouchEffekt()
        {
            m_TouchEffectsContainer.Effects.Remove(m_TouchEffekt);

        }

        #region private data

        CWheelPickerData m_Data;
        
        // Der aktuell in der Mitte liegende Index 
        internal int m_nCurIndex;

        const string FamilyName = "Arial";

        /// <summary>
        /// Text size in pixels, recomputed on each paint as half a row height.
        /// </summary>
        int m_FontSizeInPixel;

        /// <summary>
        /// Liniendicke in Pixel
        /// </summary>
        int m_LineWidthInPixel;

        // Höhe einer Komponente in Pixel
        int m_ComponentHeight;

        /// <summary>
        /// Index at the moment of the press; drag positions are applied relative to it, not added
        /// up move by move.
        /// </summary>
        int m_nInitialCurIndex;

        /// <summary>
        /// Vertical pixel offset applied to the text of every row, but not to the frame lines, so
        /// the wheel appears partly scrolled.
        /// </summary>
        float m_TranslateY;

        bool m_bCurrentTranslated;

        bool m_bIsButtonDown;

        View m_TouchEffectsContainer;

        TouchEffectSkia m_TouchEffekt;

        /// <summary>
        /// Touch location of the current press; it is null when no press is active, which makes
        /// GetVerticalPanDiff return 0.
        /// </summary>
        Point? TouchAction_Pressed_Position;

        /// <summary>
        /// Set for each flick animation; the next press cancels it to stop the animation.
        /// </summary>
        CancellationTokenSource TouchCancelTokenSource;
        /// <summary>
        /// Zeit zu der der Button gedrückt wurde
        /// </summary>
        Stopwatch StartTimePressed;

        #endregion
        #region private functions

        /// <summary>
        /// Wraps any index into 0..count-1 by adding or subtracting count, e.g. with 24 entries -1
        /// becomes 23 and 25 becomes 1; this makes the wheel cyclic.
        /// </summary>
        private int GetSafeIndex(int Index)
        {
            int count = m_Data.GetMaxCount();
            while (Index < 0)
            {
                Index += count;
            }
            while (Index >= count)
            {
                Index -= count;
            }
            return Index;
        }

        /// <summary>
        /// Creates a new paint on every call; the bold variant is used for the centered row and is
        /// colored blue.
        /// </summary>
        private SKPaint GetDrawTextSKPaint(bool bBold)
        {
            return new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = bBold ? MFColors.m_MFBlau.ToSKColor() : MFColors.m_ColorForeground.ToSKColor(),
                IsAntialias = true,
                TextSize = m_FontSizeInPixel,
#pragma warning disable 618
                Typeface = SKTypeface.FromFamilyName(FamilyName, bBold ? SKFontStyleWeight.Bold : SKFontStyleWeight.Normal, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright)
#pragma warning restore 618
            };
        }
        private SKPaint GetStrokeSKPaint(bool bCurrent)
        {
            return new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = bCurrent ? MFColors.m_MFBlau.ToSKColor() : SKColors.DarkGray,
                StrokeWidth = m_LineWidthInPixel
            };
        }

        // y in Zeilen
        private void DrawItem(SKCanvas canvas, int Index, int Width, ref int y)
        {
            // Only the centered row gets bold blue text and the frame lines.
            bool bIndexIstCurrIndex = (m_nCurIndex == Index);

            int ZeilenHoehe = m_ComponentHeight;

            // Paint Object
            SKPaint textPaint = GetDrawTextSKPaint(bIndexIstCurrIndex);
            string sText = m_Data.GetText(Index);

            //Größe des Textes abfragen
            SKRect textSize = SkiaHelper.MeasureText(sText, textPaint);

            // Width/2 and ZeilenHoehe/2 are integer divisions, done before the result is stored as
            // a float.
            float xText = Width / 2;
            float yText = y + ZeilenHoehe / 2;

            // Zentrieren 
            xText -= textSize.Width / 2f;

            yText -= textSize.Height / 2f;

            // Aufgrund der "Grundlinie" muss noch ein wenig Offset berücksichtigt werden 
            // und zwar eine Textzeilenhöhe
            yText += textSize.Height;

            // The drag or animation offset moves only the text; e.g. with 100-pixel rows and an
            // offset of 30, every label sits 30 pixels below its row.
            yText += m_TranslateY;

            // den Text einfach mal zeichnen
            canvas.DrawText(sText, xText, yText, textPaint);

            // die rahmenlinie setzen
            if (bIndexIstCurrIndex)
            {
                SKPaint strokePaint = GetStrokeSKPaint(bIndexIstCurrIndex);

                float x0 = 0;
                float x1 = Width;

                // The two lines mark the top and bottom edges of the centered row, shifted up by
                // half the line width; they stay fixed while m_TranslateY moves the text.
                float y0 = y - m_LineWidthInPixel / 2;
                float y1 = y + ZeilenHoehe - m_LineWidthInPixel / 2;

                canvas.DrawLine(x0, y0, x1, y0, strokePaint);
                canvas.DrawLine(x0, y1, x1, y1, strokePaint);
            }

            // y geht um height weiter
            y += ZeilenHoehe;
        }

        void SkiaCtrl_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            // Row height, font size and line width all derive from the canvas height; e.g. 500
            // pixels and 5 visible rows give 100-pixel rows, 50-pixel text and a line width of
            // min(2, 8) = 2.
            m_ComponentHeight = info.Height / GesamtZeilen;

            m_FontSizeInPixel = m_ComponentHeight / 2;

            m_LineWidthInPixel = Math.Min(2, m_FontSizeInPixel / 6);

            canvas.Clear(MFColors.m_ColorWindowBackground.ToSKColor());

            // y ist die gerade gezeichnete
            int y = -m_ComponentHeight;

            // Und es geht von unten nach oben, also Anfang ist negativ
            for (int i = -(ZusatzZeilen + 1); i <= (ZusatzZeilen + 1); i++)
            {
                // Draws 2*ZusatzZeilen+3 rows, one more above and one more below the visible ones,
                // so an offset wheel shows no gap. Because y starts one row above the top, with 5
                // visible rows of 100 pixels the seven rows start at -100, 0, ..., 500, and the
                // centered index lands at 200.
                DrawItem(canvas, GetSafeIndex(m_nCurIndex + i), info.Width, ref y);
            }
        }

        /// <summary>
        /// Differenz um die sich der Mauszeiger in Y-Richtung vom Original-PressedPunkt unterscheidet
        /// </summary>
        double GetVerticalPanDiff(TouchActionEventArgs args)
        {
            if (TouchAction_Pressed_Position == null)
            {
                return 0;
            }
            // Positive when the finger has moved down from the press point.
            return args.Location.Y - TouchAction_Pressed_Position.Value.Y;
        }

        /// <param name="Dir">-1 wenn nach oben ,1 wenn nach unten</param>
        async Task<bool> AnimationCurIndex_H(int Dir, CancellationToken cancelToken, int CyclCount, int CyclTime)
        {
            // Each cycle moves the wheel by one entry in four sub-steps, and each sub-step is
            // followed by a CyclTime delay.
            for (int i=0;i< CyclCount; i++)
            {
                for (int j=0;j<4;j++)
                {
                    try
                    {
                        // Checked before every sub-step; a cancelled token ends the cycles with
                        // false, which also skips the remaining phases in AnimationCurIndex.
                        cancelToken.ThrowIfCancellationRequested();
                    }
                    catch (Exception)
                    {
                        return false;
                    }

                    if (j == 3)
                    {
                        m_TranslateY = 0;
                        m_nCurIndex = GetSafeIndex(m_nCurIndex + Dir);
                    }
                    else
                    {
                        // Integer division: with 100-pixel rows and Dir -1 the offsets are 25, 33
                        // and 50, and then the fourth step resets the offset to 0 and lowers the
                        // index by one.
                        m_TranslateY = -Dir * m_ComponentHeight / (4 - j);
                    }

                    // Runs after Task.Delay and may continue off the UI thread, so the redraw and
                    // the index change go through the main thread.
                    int Index = m_nCurIndex;
                    // Copied before posting, so the main-thread callback reports this step's index
                    // even if a later step changes m_nCurIndex first.
                    bool bNeuerIndex = j == 3;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        InvalidateSurface();
                        if (bNeuerIndex)
                            OnChangedIndex?.Invoke(this, Index);
                    });

                    await Task.Delay(CyclTime);
                }
            }

            return true;
        }

        /// <param name="Dir">-1 wenn vorwärts, 1 wenn rückwärts</param>
        async Task AnimationCurIndex(int Dir, CancellationToken cancelToken)
        {
            // Three phases of falling speed: 10 entries at 25 ms per sub-step, then 5 at 50 ms,
            // then 2 at 100 ms. That is 17 entries in all, each taking 100, 200 and then 400 ms.
            if (!await AnimationCurIndex_H(Dir,cancelToken, 10, 25))
            {
                return;
            }
            if (!await AnimationCurIndex_H(Dir, cancelToken, 5, 50))
            {
                return;
            }
            if (!await AnimationCurIndex_H(Dir, cancelToken, 2, 100))
            {
                return;
            }
        }

        bool IsVerticalPanActionForShowPan(TouchActionEventArgs args)
        {
            // Moves of 5 units or less from the press point are ignored, so a tap does not move
            // the wheel.
            return Math.Abs(GetVerticalPanDiff(args)) > 5;
        }

        async void OnTouchAction(object sender, TouchActionEventArgs args)
        {
            // Computed before the switch, so Released still sees the distance from the press
            // point, which ResetTouchAction clears later.
            double diffY = GetVerticalPanDiff(args);

            switch (args.Type)
            {
                case TouchActionType.Pressed:
                    // A new press stops any running flick animation through its token and restarts
                    // tracking from the current index.
                    ResetTouchAction();
                    if (TouchCancelTokenSource!=null)
                    {
                        TouchCancelTokenSource.Cancel();
                        TouchCancelTokenSource = null;
                    }
                    m_bIsButtonDown = true;
                    TouchAction_Pressed_Position = args.Location;
                    m_nInitialCurIndex = m_nCurIndex;
                    StartTimePressed = Stopwatch.StartNew();
                    break;

                case TouchActionType.Moved:
                    if (m_bIsButtonDown)
                    {
                        if (IsVerticalPanActionForShowPan(args) || m_bCurrentTranslated)
                        {
                            // wie oft muss es verschoben werden
                            double Anzahl = diffY / m_ComponentHeight;

                            // wie oft in Blöcken
                            int nm = (int)Math.Max(1, 0.5 + Math.Abs(Anzahl));

                            // nm is the rounded number of rows dragged, at least 1 and negative
                            // when dragging down; the rest becomes the offset. E.g. with 100-pixel
                            // rows, diffY 130 gives Anzahl 1.3, nm -1, offset 30 and the initial
                            // index minus 1, while diffY -40 gives Anzahl -0.4, nm 1, offset 60
                            // and the initial index plus 1.
                            if(Anzahl>0)
                            {
                                nm = -nm;
                            }
                            
                            // Dementsprechend muss der Übertragungswert TranslateY
                            m_TranslateY = (float)((Anzahl + nm) * m_ComponentHeight);
                        
                            // und muss der Wert des aktuellen Currentindex wieder zurückgestellt werden
                            m_nCurIndex = GetSafeIndex(m_nInitialCurIndex + nm);

                            // Raised on every qualifying move, even when the index has not changed
                            // since the last move.
                            OnChangedIndex?.Invoke(this, m_nCurIndex);

                            // Neu zeichnen
                            InvalidateSurface();
                        }
                    }
                    break;

                case TouchActionType.Released:
                case TouchActionType.Cancelled:
                    if (m_bIsButtonDown)
                    {
                        // The speed is rows dragged per millisecond of press time, divided by the
                        // touch effect's screen-to-Skia factor; above 0.01 the release counts as a
                        // flick. E.g. 200 pixels over 100-pixel rows in 100 ms gives 0.02 before
                        // the factor.
                        long totalTime = StartTimePressed.ElapsedMilliseconds;

                        // absolute Geschwindigkeit in Pixel/Millisekunden für den snap-back
                        double FaktorGeschwindigkeit = Math.Abs(diffY) / m_ComponentHeight / totalTime / m_TouchEffekt.FaktorScreenToSkiaY;
                        
                        // Called only after the speed is computed, because it stops and clears the
                        // stopwatch and the offset.
                        ResetTouchAction();

                        if (FaktorGeschwindigkeit > 0.01)
                        {
                            TouchCancelTokenSource = new CancellationTokenSource();
                            // Dragging down (diffY > 0) animates with Dir -1, so the index keeps
                            // changing in the same direction as during the drag.
                            await AnimationCurIndex(diffY > 0 ? -1 : 1, TouchCancelTokenSource.Token);
                        }

                        // Repaints without an offset, after the animation ends or right away when
                        // the release was not a flick.
                        this.InvalidateSurface();
                    }
                    break;
                case TouchActionType.Exited:
                    // Leaving the area resets the drag but keeps the index reached so far, with no
                    // animation.
                    if(m_bIsButtonDown)
                    {
                        ResetTouchAction();
                        this.InvalidateSurface();
                    }
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// Clears all per-press state; it is used at a press, on release and on exit.
        /// </summary>
        private void ResetTouchAction()
        {
            m_TranslateY = 0;
            m_bIsButtonDown = false;
            m_bCurrentTranslated = false;
            TouchAction_Pressed_Position = null;
            StartTimePressed?.Stop();
            StartTimePressed = null;
        }
        #endregion
    }

    /// <summary>
    /// CWheelPicker Definition
    /// </summary>
    public class CWheelPicker : ContentView
    {
        CWheelPickerBase m_Ctrl;

        public event EventHandler<int> OnChangedIndex;

        public int m_nCurIndex { get { return m_Ctrl.m_nCurIndex; } }

        public CWheelPicker(int _nCurIndex, CWheelPickerData _Data)
        {
            // Passes itself as the touch container, so the touch effect lives on this ContentView
            // and not on the inner canvas.
            this.Content = m_Ctrl = new CWheelPickerBase(this,_nCurIndex,_Data);

            m_Ctrl.OnChangedIndex += (o, e) =>
             {
                 // Forwards the event with the inner control as the sender.
                 OnChangedIndex?.Invoke(o, e);
             };

            // Gives each visible row twice the default font size, e.g. 5 rows and a size of 15
            // give 150.
            HeightRequest = m_Ctrl.GesamtZeilen * 2 * CCommon.DefaultCtrlFontSize;

            VerticalOptions = LayoutOptions.Center;
            HorizontalOptions = LayoutOptions.FillAndExpand;
        }

        public void AddTouchEffekt()
        {
            m_Ctrl.AddTouchEffekt();
        }

        public void RemoveTouchEffekt()
        {
            m_Ctrl.RemoveTouchEffekt();
        }

        public void SetNewIndex(int NewIndex)
        {
            m_Ctrl.SetNewIndex(NewIndex);
        }
    }
}
