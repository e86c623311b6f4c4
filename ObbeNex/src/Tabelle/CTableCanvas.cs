/*
 * Draws a table of text cells with SkiaSharp, sized so all rows fill the control height. On each
 * paint, row height, padding, font size and line width are derived from that height. A layout pass
 * then measures every cell, sums the column widths and, when the view must be filled, spreads
 * spare width or shrinks the font until the table fits. The layout stores positions and sizes in
 * each cell, and the drawing pass reads them to paint backgrounds, text and then borders.
 */
using System;

using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

using ObbeNex.Base;

namespace ObbeNex.Tabelle
{
    public class CTableCanvas : SKCanvasView
    {
        Label m_XamarinFormsViewMitText;
        SKPaint FontNormal;
        SKPaint FontBold;
        CTabelle m_Tabelle;
        /// <summary>
        /// Offsets added to every cell position by the layout pass.
        /// </summary>
        protected float m_TranslateX;
        protected float m_TranslateY;
        int RowHeightInPixel;
        int FontSizeInPixel;
        int PaddingInPixel;
        int LineStrokeWidthInPixel;
        /// <summary>
        /// When set, columns are widened to use the full control width, and the font shrinks if
        /// their natural widths are too wide.
        /// </summary>
        protected bool m_bFillView;
        /// <summary>
        /// Control width seen by the last paint.
        /// </summary>
        protected float LastDrawWidth_Control;
        /// <summary>
        /// Measured text height used to centre the text baseline vertically in each cell.
        /// </summary>
        float m_MaxTextHeight;

        const string FamilyName = "Arial";

        public CTableCanvas(CTabelle _Tabelle, Label _XamarinFormsViewMitText)
        {
            m_XamarinFormsViewMitText = _XamarinFormsViewMitText;
            SetTabelle(_Tabelle);
        }

        /// <summary>
        /// With a null table, no layout options or paint handler are set; if the table is later set
        /// to null, the handler stays attached and paint only clears the surface.
        /// </summary>
        protected void SetTabelle(CTabelle _Tabelle)
        {
            m_Tabelle = _Tabelle;
            if (_Tabelle == null)
                return;

            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.FillAndExpand;
            PaintSurface += SkiaCtrl_PaintSurface;
        }

        /// <summary>
        /// Measures each cell, derives column widths and writes each cell's position and size.
        /// Cells spanning several columns are measured but do not widen their column. If the view
        /// must be filled and the natural widths exceed the control width, it returns early with
        /// bNeedRecalc and a shrink factor below 1, leaving positions unset.
        /// </summary>
        private void CalcTableLayout(SKImageInfo info, out bool bNeedRecalc, out float RecalcFontSizeFaktor)
        {
            bNeedRecalc = false;
            RecalcFontSizeFaktor = 1f;

            foreach (CTabellenSpalte Spalte in m_Tabelle)
            {
                Spalte.m_MaxTextWidth = 0f;
                m_MaxTextHeight = 0f;
                foreach (CTabelleItem Item in Spalte.m_Zeilen)
                {
                    SKPaint Paint = Item.m_bBold ? FontBold : FontNormal;
                    Paint.Color = Item.m_FGColor.ToSKColor();
                    SKRect Bounds = SkiaHelper.MeasureText(Item.GetTextFuerBreitenErmittlung(), Paint);
                    Item.m_TextWidth = Bounds.Width;
                    Item.m_TextHeight = Bounds.Height;
                    if (Item.m_ColSpan == 1)
                    {
                        Spalte.m_MaxTextWidth = Math.Max(Spalte.m_MaxTextWidth, Item.m_TextWidth);
                        m_MaxTextHeight = Math.Max(m_MaxTextHeight, Item.m_TextHeight);
                    }
                }
            }

            // Each cell gets padding on both sides on top of its column's widest text.
            float ZusatzBreite = 2 * PaddingInPixel;
            if (m_bFillView && m_Tabelle.Count > 0)
            {
                float SummeBreite = 0f;
                foreach (CTabellenSpalte Spalte in m_Tabelle)
                {
                    float SpaltenBreite = Spalte.m_MaxTextWidth + 2 * PaddingInPixel;
                    SummeBreite += SpaltenBreite;
                }

                // Spare width is split equally: a 500 pixel control with columns summing to 400
                // over two columns adds 50 to each. With 300 pixels of room for 400, the factor
                // 300/400 = 0.75 is returned instead.
                float ExtraProSpalte = (info.Width - SummeBreite) / m_Tabelle.Count;
                if (ExtraProSpalte < 0f)
                {
                    bNeedRecalc = true;
                    RecalcFontSizeFaktor = info.Width / SummeBreite;
                    return;
                }
                ZusatzBreite += ExtraProSpalte;
            }

            float XPos = 0f;
            foreach (CTabellenSpalte Spalte in m_Tabelle)
            {
                float YPos = 0f;
                float CellWidth = Spalte.m_MaxTextWidth + ZusatzBreite;
                foreach (CTabelleItem Item in Spalte.m_Zeilen)
                {
                    // Columns are laid out left to right and rows top to bottom with a fixed row
                    // height; all cells of a column share its width.
                    Item.m_XCellPos = XPos + m_TranslateX;
                    Item.m_YCellPos = YPos + m_TranslateY;
                    Item.m_CellWidth = CellWidth;
                    Item.m_CellHeight = RowHeightInPixel;
                    YPos += RowHeightInPixel;
                }
                XPos += CellWidth;
            }

            for (int Row = 0; Row < m_Tabelle.GetCountLines(); Row++)
            {
                for (int Col = 0; Col < m_Tabelle.Count; Col++)
                {
                    CTabelleItem Item = m_Tabelle.GetItem(Row, Col);
                    if (Item == null)
                        continue;

                    // A span running past the last column is clipped: with 3 columns, a span of 3
                    // starting at column 2 becomes 1.
                    int ColSpan = Item.m_ColSpan;
                    if (Col + ColSpan > m_Tabelle.Count)
                        ColSpan = m_Tabelle.Count - Col;

                    if (ColSpan > 1)
                    {
                        for (int i = 1; i < ColSpan; i++)
                        {
                            // The merged cell takes the width of each spanned column, also where
                            // a shorter column has no cell in this row.
                            Item.m_CellWidth += m_Tabelle[Col + i].m_MaxTextWidth + ZusatzBreite;
                            CTabelleItem SpannedItem = m_Tabelle.GetItem(Row, Col + i);
                            if (SpannedItem == null)
                                continue;
                            // Each spanned cell is moved to its own right edge and given zero
                            // width, so DrawTabelle skips it.
                            SpannedItem.m_XCellPos += SpannedItem.m_CellWidth;
                            SpannedItem.m_CellWidth = 0f;
                        }
                        // Skips the columns covered by the span, so their cells are not treated as
                        // span starts.
                        Col += ColSpan - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a fresh paint at the current font size in the given weight; its colour is
        /// overwritten per cell before use.
        /// </summary>
        private SKPaint GetDrawTextSKPaint(bool bBold)
        {
            return new SKPaint()
            {
                Style = SKPaintStyle.Fill,
                Color = MFColors.m_ColorForeground.ToSKColor(),
                IsAntialias = true,
                TextSize = FontSizeInPixel,
                Typeface = SKTypeface.FromFamilyName(FamilyName, bBold ? SKFontStyleWeight.Bold : SKFontStyleWeight.Normal, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright)
            };
        }

        protected virtual void SkiaCtrl_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKCanvas canvas = args.Surface.Canvas;
            LastDrawWidth_Control = info.Width;

            canvas.Clear(MFColors.m_ColorWindowBackground.ToSKColor());

            if (m_Tabelle == null)
                return;
            if (m_Tabelle.GetCountLines() == 0)
                return;

            // All sizes follow the control height: 300 pixels and 10 rows give a row height of 30,
            // padding 5, font size 20 and line width max(1, 20/20) = 1.
            RowHeightInPixel = info.Height / m_Tabelle.GetCountLines();
            PaddingInPixel = RowHeightInPixel / 6;
            FontSizeInPixel = RowHeightInPixel - 2 * PaddingInPixel;
            LineStrokeWidthInPixel = Math.Max(1, FontSizeInPixel / 20);

            FontNormal = GetDrawTextSKPaint(false);
            FontBold = GetDrawTextSKPaint(true);

            // Repeats the layout with a smaller font while the table is too wide, keeping row
            // height and padding. The factor is below 1 and the product is truncated, so each pass
            // lowers the font by at least one pixel: with 0.75, font 20 becomes 15. The loop stops
            // at 4 pixels or less.
            while (true)
            {
                bool bNeedRecalc;
                float Faktor;
                CalcTableLayout(info, out bNeedRecalc, out Faktor);
                if (!bNeedRecalc || FontSizeInPixel <= 4)
                    break;

                FontSizeInPixel = (int)(Faktor * FontSizeInPixel);
                LineStrokeWidthInPixel = Math.Max(1, FontSizeInPixel / 20);
                FontNormal.TextSize = FontBold.TextSize = FontSizeInPixel;
            }

            DrawTabelle(canvas);
        }

        /// <summary>
        /// Starts from the cell's stored rectangle and moves edges that lie on the table border
        /// inward by the line width, so border strokes are not cut off at the control edge.
        /// </summary>
        protected SKRect GetCellRect(int Row, int Col, CTabelleItem Item)
        {
            int CountLines = m_Tabelle.GetCountLines();
            int CountCols = m_Tabelle.Count;

            SKRect Rect = Item.GetCellRect();
            if (Col == 0)
                Rect.Left += LineStrokeWidthInPixel;
            if (Col + Item.m_ColSpan >= CountCols - 1)
                Rect.Right -= LineStrokeWidthInPixel;
            if (Row == 0)
                Rect.Top += LineStrokeWidthInPixel;
            if (Row == CountLines - 1)
                Rect.Bottom -= LineStrokeWidthInPixel;
            return Rect;
        }

        protected virtual void DrawTabelle(SKCanvas canvas)
        {
            int CountLines = m_Tabelle.GetCountLines();
            int CountCols = m_Tabelle.Count;

            for (int Row = 0; Row < CountLines; Row++)
            {
                for (int Col = 0; Col < CountCols; Col++)
                {
                    CTabelleItem Item = m_Tabelle[Col].GetItem(Row);
                    // Zero-width cells are the ones covered by a span and are skipped.
                    if (Item == null || Item.m_CellWidth <= 0f)
                        continue;

                    SKPaint Paint = Item.m_bBold ? FontBold : FontNormal;

                    // A solid background is filled only when the cell has text; other hatch styles
                    // except none are drawn inset by the line width with a hatch brush.
                    if (Item.m_BGHatchStyle == T_HatchStyle.STYLE_SOLID && !string.IsNullOrEmpty(Item.m_Text))
                    {
                        SKPaint BGPaint = new SKPaint()
                        {
                            Color = Item.m_BGColor.ToSKColor(),
                            Style = SKPaintStyle.Fill
                        };
                        SKRect Rect = GetCellRect(Row, Col, Item);
                        canvas.DrawRect(Rect, BGPaint);
                    }
                    else if (Item.m_BGHatchStyle != T_HatchStyle.STYLE_NONE)
                    {
                        SKRect Rect = GetCellRect(Row, Col, Item);
                        Rect.Inflate(-LineStrokeWidthInPixel, -LineStrokeWidthInPixel);
                        SKPath Path = new SKPath();
                        Path.FillType = SKPathFillType.EvenOdd;
                        Path.AddRect(Rect, SKPathDirection.Clockwise);
                        canvas.DrawPath(Path, CHatchBrush.CreateHatch(LineStrokeWidthInPixel, Item.m_BGColor.ToSKColor(), Item.m_BGHatchStyle));
                    }

                    // A transparent foreground colour means the cell's text is not drawn at all.
                    if (Item.m_FGColor != Color.Transparent)
                    {
                        // YText is the text baseline: it starts at the padded bottom of the cell
                        // and is raised by half the free height. A 30 pixel row with padding 5 has
                        // inner height 20; with text 14 high, the baseline sits 25 - 3 = 22 below
                        // the cell top.
                        float XText = Item.m_XCellPos + PaddingInPixel;
                        float YText = Item.m_YCellPos + Item.m_CellHeight - PaddingInPixel;
                        float InnerWidth = Item.m_CellWidth - 2 * PaddingInPixel;
                        float InnerHeight = Item.m_CellHeight - 2 * PaddingInPixel;

                        YText -= (InnerHeight - m_MaxTextHeight) / 2f;

                        // Left alignment keeps the padded start; centre and right alignment shift
                        // by the free inner width left over from the measured text width.
                        switch (Item.m_Ausrichtung)
                        {
                            case T_TableTextAusrichtung.Mitte:
                                XText += (InnerWidth - Item.m_TextWidth) / 2f;
                                break;
                            case T_TableTextAusrichtung.Rechts:
                                XText += InnerWidth - Item.m_TextWidth;
                                break;
                            case T_TableTextAusrichtung.Links:
                                break;
                        }

                        Paint.Color = Item.m_FGColor.ToSKColor();
                        canvas.DrawText(Item.m_Text, XText, YText, Paint);
                    }
                }
            }

            SKPaint LinePaint = new SKPaint()
            {
                Style = SKPaintStyle.Stroke,
                Color = MFColors.m_ColorForeground.ToSKColor(),
                StrokeWidth = LineStrokeWidthInPixel
            };

            // Borders are drawn in a second pass after all fills and text, so neighbouring
            // backgrounds cannot cover them.
            for (int Row = 0; Row < CountLines; Row++)
            {
                for (int Col = 0; Col < CountCols; Col++)
                {
                    CTabelleItem Item = m_Tabelle.GetItem(Row, Col);
                    if (Item == null || Item.m_CellWidth <= 0f)
                        continue;

                    SKRect Rect = GetCellRect(Row, Col, Item);
                    canvas.DrawRect(Rect, LinePaint);
                }
            }
        }
    }
}
