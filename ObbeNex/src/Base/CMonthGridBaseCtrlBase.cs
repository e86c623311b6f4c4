/*
 * Draws a month calendar on a Skia table canvas: an 8x8 table with a title row, a weekday header
 * row and six week rows whose first column shows the calendar week. m_CurrentDatum picks the month
 * shown and m_SelectionStart/m_SelectionEnde the highlighted range. Each change goes through
 * UpdateMonthGridCtrl, which invalidates the surface, and the day cells are refilled on every
 * paint. Touch input tells a tap, which selects a day or week or opens the month picker, from a
 * horizontal swipe that animates to the neighbouring month. Holiday checks and selection reactions
 * come from optional delegates.
 */
using System;
using System.Threading.Tasks;
using ObbeNex.Tabelle;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using TouchTracking;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;
using Point = Xamarin.Forms.Point;

namespace ObbeNex.Base
{
    /// <summary>
    /// Snapshot of another control's selection and month as fresh copies, so later changes there do
    /// not reach it; UpdateSelectionFrom applies it.
    /// </summary>
    public class CDoSelDateData
    {
        public T_Datum m_SelectionStart;
        public T_Datum m_SelectionEnde;
        public T_Datum m_CurrentDatum;

        public CDoSelDateData(CMonthGridBaseCtrlBase Ctrl)
        {
            m_SelectionStart = new T_Datum(Ctrl.m_SelectionStart);
            m_SelectionEnde = new T_Datum(Ctrl.m_SelectionEnde);
            m_CurrentDatum = new T_Datum(Ctrl.m_CurrentDatum);

        }
    }

    public class CMonthGridBaseCtrlBase : CTableCanvas
    {
        public T_Datum m_CurrentDatum;
        public T_Datum m_SelectionStart;
        public T_Datum m_SelectionEnde;
        private ObbeNex.Pages.PageBaseWithProgress m_ParentPage;
        protected CTabelle m_Tabelle = new CTabelle();
        private View m_TouchEffectsContainer;
        private TouchEffectSkia m_TouchEffekt;
        public Action m_OnUpdateMonthGridCtrl;

        public delegate bool T_IstPartiellerFeiertag(T_Datum Datum);
        public delegate bool T_IstFeiertag(T_Datum Datum);
        public delegate void T_OnSelectGridFct(T_Datum curDatum, bool bIsKW);
        public T_IstPartiellerFeiertag m_IstPartiellerFeiertag;
        public T_IstFeiertag m_IstFeiertag;
        public T_OnSelectGridFct m_OnSelectGridFct;

        public CMonthGridBaseCtrlBase(ObbeNex.Pages.PageBaseWithProgress _ParentPage, View _TouchEffectsContainer, T_Datum _Datum)
            : base(null, _ParentPage.GetUeberschriftLabel())
        {
            m_TouchEffectsContainer = _TouchEffectsContainer;
            m_TouchEffekt = new TouchEffectSkia(this);
            m_TouchEffekt.TouchAction += OnTouchAction;

            AddTouchEffekt();

            m_bFillView = true;
            SetTabelle(m_Tabelle);

            m_ParentPage = _ParentPage;
            m_CurrentDatum = new T_Datum(_Datum);
            // All three fields refer to one instance here. The code replaces these fields with new
            // instances rather than changing them in place, which keeps them independent.
            m_SelectionStart = m_SelectionEnde = m_CurrentDatum;

            // Creates the 8 table columns, each padded to 8 empty lines.
            for (int Row = 0; Row < 8; Row++)
            {
                CTabellenSpalte spalte = new CTabellenSpalte("", "", T_TableTextAusrichtung.Mitte);
                m_Tabelle.Add(spalte);
                while (spalte.GetCountLines() < 8)
                    spalte.AddColText("");

            }
            // Gives the header area the selected colours before the first paint; day rows are
            // recoloured by UpdateDay on every paint.
            for (int Row = 0; Row < 8; Row++)
            {
                for (int Col = 0; Col < 8; Col++)
                {
                    bool bFlag = (Col <= 1 || Row == 0) ? true : false;
                    SetItemSelected(Col, Row, bFlag);
                }
            }

            string[] strHeader = { "KW", "Mo", "Di", "Mi", "Do", "Fr", "Sa", "So" };
            for (int Col = 0; Col < strHeader.Length; Col++)
                m_Tabelle.SetText(1, Col, strHeader[Col]);
            UpdateMonthGridCtrl();
        }

        public void AddTouchEffekt()
        {
            if (m_TouchEffectsContainer.Effects.IndexOf(m_TouchEffekt) < 0)
                m_TouchEffectsContainer.Effects.Add(m_TouchEffekt);
        }
        public void RemoveTouchEffekt()
        {
            m_TouchEffectsContainer.Effects.Remove(m_TouchEffekt);
        }

        public void UpdateDaysTable()
        {
            for (int Row = 2; Row < 8; Row++)
            {
                for (int Col = 0; Col < 8; Col++)
                {
                    T_Datum curDatum;
                    bool bIsKW;
                    if (GetDateFromGrid(Row, Col, out curDatum, out bIsKW))
                        UpdateDay(Row, Col, curDatum, bIsKW);
                }
            }
        }

        public void UpdateMonthGridCtrl()
        {
            m_OnUpdateMonthGridCtrl?.Invoke();
            // Title row 0 shows the month's long name and the year.
            m_Tabelle.SetText(0, 0, String.Format("{0} {1}", m_CurrentDatum.GetMonatAlsLangtext(), m_CurrentDatum.Jahr), 8);
            InvalidateSurface();
        }

        protected override void SkiaCtrl_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            // Day cells are rebuilt right before drawing, so changing the dates and invalidating
            // the surface is enough to update them.
            UpdateDaysTable();
            base.SkiaCtrl_PaintSurface(sender, args);
        }

        /// <summary>
        /// Row 2 onwards maps to days counted from the Monday on or before the 1st of the shown
        /// month. Column 1 is that Monday and column 0 (week number) maps to the same Monday. E.g.
        /// row 3, column 4 gives 7+4-1 = 10 days on, the Thursday of the second week. Rows 0 and 1
        /// return false.
        /// </summary>
        protected bool GetDateFromGrid(int Row, int Col, out T_Datum Result, out bool bIsKW)
        {
            bIsKW = (Col == 0) ? true : false;
            Result = new T_Datum(1, m_CurrentDatum.Monat, m_CurrentDatum.Jahr);
            Result.DecrementUntilMonday();
            if (Row < 2)
                return false;
            Row -= 2;
            int nDays = Row * 7 + Col;
            if (Col > 0)
                nDays--;
            Result.Add(nDays);
            return true;
        }

        private void SetItemSelected(int Row, int Col, bool bSelected)
        {
            Color foregroundColor = bSelected ? Color.White : MFColors.m_ColorForeground;
            Color backgroundCol = bSelected ? MFColors.m_MFBlau : MFColors.m_ColorWindowBackground;
            m_Tabelle.SetColor(Row, Col, foregroundColor, backgroundCol, T_HatchStyle.STYLE_SOLID);
        }

        public bool IstPartiellerFeiertag(T_Datum Datum)
        {
            if (m_IstPartiellerFeiertag == null)
                return false;

            return m_IstPartiellerFeiertag(Datum);
        }
        public bool IstFeiertag(T_Datum Datum)
        {
            if (m_IstFeiertag == null)
                return false;

            return m_IstFeiertag(Datum);
        }

        bool IstSamstagOderPartiellerFeiertag(int WochenTag, T_Datum Datum)
        {
            // By these names, weekday 6 is taken as Saturday and 0 as Sunday.
            if (WochenTag == 6)
                return true;
            if (IstPartiellerFeiertag(Datum))
                return true;
            return false;
        }
        bool IstSonntagOderFeiertag(int WochenTag, T_Datum Datum)
        {
            if (WochenTag == 0)
                return true;
            if (IstFeiertag(Datum))
                return true;
            return false;
        }

        void UpdateDay(int Row, int Col, T_Datum Datum, bool bIstKW)
        {
            // The week column shows the Monday's calendar week, other cells the day of month, both
            // as two digits, e.g. 5 becomes "05".
            int nLabel = bIstKW ? Datum.GetKalenderwoche() : Datum.Tag;
            m_Tabelle.SetText(Row, Col, String.Format("{0:00}", nLabel));
            int nWochenTag = Datum.GetWochenTag();
            bool bIstSamstagOderPartiellerFeiertag = IstSamstagOderPartiellerFeiertag(nWochenTag, Datum);
            bool bIstSonntagOderFeiertag = IstSonntagOderFeiertag(nWochenTag, Datum);
            // The selection range is inclusive at both ends.
            bool bIstSelektiert = Datum.Compare(m_SelectionStart) >= 0 && Datum.Compare(m_SelectionEnde) <= 0;
            bool bIstKWOderSelektiert = bIstKW || bIstSelektiert;

            if (bIstKW || bIstSelektiert)
                SetItemSelected(Row, Col, true);
            else
            {
                Color background = MFColors.m_ColorWindowBackground;
                Color text;
                // Days outside the shown month are grey even on weekends or holidays; inside it,
                // Saturdays, Sundays and holidays are blue.
                if (Datum.Monat != m_CurrentDatum.Monat)
                    text = Color.LightGray;
                else if (bIstSamstagOderPartiellerFeiertag || bIstSonntagOderFeiertag)
                    text = MFColors.m_MFBlau;
                else
                    text = MFColors.m_ColorForeground;
                m_Tabelle.SetColor(Row, Col, text, background, T_HatchStyle.STYLE_SOLID);
            }
            // Bold marks the week column, selected days, Sundays and full holidays, but not
            // Saturdays or partial holidays.
            bool bIsBold = bIstKWOderSelektiert || bIstSonntagOderFeiertag;
            m_Tabelle.SetBold(Row, Col, bIsBold);
        }

        /// <summary>
        /// A day tap selects that single day; a week-number tap selects Monday through Sunday of
        /// that week.
        /// </summary>
        protected void OnSelectGrid(T_Datum curDatum, bool bIsKW)
        {
            m_SelectionStart = new T_Datum(curDatum);
            m_SelectionEnde = new T_Datum(curDatum);
            if (bIsKW)
            {
                m_SelectionStart.DecrementUntilMonday();
                m_SelectionEnde.IncrementUntilSunday();
            }
            // Tapping a greyed day from a neighbouring month switches the shown month to it; week
            // taps never switch.
            if (!bIsKW && curDatum.Monat != m_CurrentDatum.Monat)
                m_CurrentDatum = new T_Datum(curDatum);

            UpdateMonthGridCtrl();

            // The callback gets the tapped date and flag, not the expanded week range.
            m_OnSelectGridFct?.Invoke(curDatum, bIsKW);
        }

        public void ShowMonth(T_Datum gridDate)
        {
            m_CurrentDatum = new T_Datum(gridDate);
            UpdateMonthGridCtrl();
        }

        /// <summary>
        /// Unlike ShowMonth, GoTo also moves the selection to the given date.
        /// </summary>
        public void GoTo(T_Datum gridDate)
        {
            m_CurrentDatum = new T_Datum(gridDate);
            m_SelectionStart = m_SelectionEnde = m_CurrentDatum;
            UpdateMonthGridCtrl();
        }

        /// <summary>
        /// Going back sets the 1st and steps one day back, landing on the last day of the previous
        /// month. Going forward sets the last day and steps one day on, landing on the 1st of the
        /// next month. GoTo then selects that date.
        /// </summary>
        void GoToMonthRel(int RelIncr)
        {
            T_Datum datum = new T_Datum(m_CurrentDatum);
            if (RelIncr < 0)
            {
                datum.Tag = 1;
                datum.Decr();
            }
            else
            {
                datum.Tag = datum.GetAnzahlTageMonat();
                datum.Incr();
            }
            GoTo(datum);
        }

        void OnSelMonatJahr()
        {
            CDialogMonthYearPicker dlg = new CDialogMonthYearPicker(m_ParentPage, m_CurrentDatum, "Datum wählen");
            dlg.OnSelDate += (o, e) => GoTo(e);
            m_ParentPage.ShowDialog(dlg);
        }

        private double GetHorizontalPanDiff(TouchActionEventArgs args)
        {
            // Horizontal distance from the press point; 0 while no press is recorded.
            return TouchAction_Pressed_Position == null ? 0 : args.Location.X - TouchAction_Pressed_Position.Value.X;
        }

        /// <summary>
        /// The last cell's width is the unit for the swipe thresholds. With an empty table it is 0,
        /// so any horizontal movement passes both thresholds.
        /// </summary>
        private double GetBaseCellWidthForPan()
        {
            if (m_Tabelle.Count == 0)
                return 0;
            CTabellenSpalte col = m_Tabelle[m_Tabelle.Count - 1];

            return col.m_Zeilen[col.m_Zeilen.Count - 1].m_CellWidth;
        }
        private bool IsHorizontalPanActionForChangeMonth(TouchActionEventArgs args)
        {
            double cellWidth = GetBaseCellWidthForPan();

            // E.g. with 40 px cells, more than 120 px of horizontal movement switches the month.
            return Math.Abs(GetHorizontalPanDiff(args)) > 3 * cellWidth;
        }
        private bool IsHorizontalPanActionForShowPan(TouchActionEventArgs args)
        {
            // More than half a cell makes the grid follow the finger without switching month.
            return Math.Abs(GetHorizontalPanDiff(args)) > 1 * GetBaseCellWidthForPan() / 2;
        }

        bool m_bIsButtonDown;
        bool m_bMonthChanged;
        bool m_bMonthTranslated;
        Point? TouchAction_Pressed_Position;

        /// <summary>
        /// Animates over 30 frames about 8 ms apart; the first and last frames hit the exact end
        /// values. E.g. 0 to 300 moves 10 per frame, so frame 15 gives 150. It runs on a worker
        /// thread, so redraw requests are posted to the main thread.
        /// </summary>
        async Task AnimationLoopTranslationX(float FromTranslationX, float ToTranslationX)
        {
            await Task.Run(async () =>
            {
                float diffTranslation = (ToTranslationX - FromTranslationX) / 30;
                for (int Frame = 0; Frame < 30; Frame++)
                {
                    if (Frame == 0)
                        m_TranslateX = FromTranslationX;
                    else if (Frame == 29)
                        m_TranslateX = ToTranslationX;
                    else
                        m_TranslateX = FromTranslationX + Frame * diffTranslation;

                    await Task.Delay(8);
                    Device.BeginInvokeOnMainThread(() => InvalidateSurface());
                }
            });

        }

        private async void OnTouchAction(object sender, TouchActionEventArgs args)
        {
            switch (args.Type)
            {
                case TouchActionType.Pressed:
                    {
                        m_bIsButtonDown = true;
                        m_bMonthChanged = false;
                        m_bMonthTranslated = false;
                        // The press position is kept because taps are resolved from where the
                        // finger went down, not where it was lifted.
                        TouchAction_Pressed_Position = args.Location;
                    }
                    break;
                case TouchActionType.Moved:
                    if (m_bIsButtonDown && !m_bMonthChanged)
                    {
                        if (IsHorizontalPanActionForChangeMonth(args))
                        {
                            m_bMonthChanged = true;
                            // A leftward swipe (negative distance) goes to the next month. The
                            // grid slides out by one control width, switches, then slides in from
                            // the opposite side. ResetTouchAction then clears the button state, so
                            // the rest of this gesture is ignored.
                            int RelIncr = (GetHorizontalPanDiff(args)) < 0 ? +1 : -1;
                            await AnimationLoopTranslationX(m_TranslateX, -RelIncr * LastDrawWidth_Control);
                            GoToMonthRel(1 * RelIncr);
                            await AnimationLoopTranslationX(1 * RelIncr * LastDrawWidth_Control, 0);
                            ResetTouchAction();
                        }
                        else if(IsHorizontalPanActionForShowPan(args))
                        {
                            m_bMonthTranslated = true;
                            m_TranslateX = (float)GetHorizontalPanDiff(args);
                            InvalidateSurface();
                        }

                    }
                    break;
                case TouchActionType.Released:
                    // Only a plain tap counts here: no month switch and no visible pan during this
                    // press.
                    if (m_bIsButtonDown && !m_bMonthChanged && !m_bMonthTranslated && TouchAction_Pressed_Position != null)
                    {
                        int Row, Col;
                        bool bIsPressed = GetRowColFromPos(out Row, out Col, TouchAction_Pressed_Position.Value);
                        if(bIsPressed)
                        {
                            // Row 0 (title) opens the month/year picker; the weekday header row 1
                            // does nothing.
                            if(Row == 0)
                            {
                                OnSelMonatJahr();
                            }
                            else if(Row > 1)
                            {
                                T_Datum datum;
                                bool bIsKW;
                                if(GetDateFromGrid(Row, Col, out datum, out bIsKW))
                                {
                                    OnSelectGrid(datum, bIsKW);
                                }
                            }
                        }
                    }
                    ResetTouchAction();
                    InvalidateSurface();
                    break;
                case TouchActionType.Cancelled:
                case TouchActionType.Exited:
                    ResetTouchAction();
                    InvalidateSurface();
                    break;
            }
        }

        private void ResetTouchAction()
        {
            m_TranslateX = 0;
            m_bIsButtonDown = false;
            m_bMonthChanged = false;
            m_bMonthTranslated = false;
            TouchAction_Pressed_Position = null;
        }

        private bool GetRowColFromPos(out int Row, out int Col, Point pt)
        {
            // Hit-tests every cell against the rectangle from the last drawing and returns the
            // first one containing the point; a miss returns -1 for both.
            for (Row = 0; Row < m_Tabelle.GetCountLines(); Row++)
            {
                for (Col = 0; Col < m_Tabelle.Count; Col++)
                {
                    var rc = m_Tabelle.GetItem(Row, Col).GetCellRect();
                    if ((rc).Contains((float)pt.X, (float)pt.Y))
                    {
                        return true;
                    }
                }
            }
            Row = Col = -1;
            return false;
        }

        /// <summary>
        /// Adopts a snapshot from CDoSelDateData as fresh copies and redraws.
        /// </summary>
        internal void UpdateSelectionFrom(CDoSelDateData Other)
        {
            m_SelectionStart = new T_Datum(Other.m_SelectionStart);
            m_SelectionEnde = new T_Datum(Other.m_SelectionEnde);
            m_CurrentDatum = new T_Datum(Other.m_CurrentDatum);
            UpdateMonthGridCtrl();
        }
    }
}
