/*
 * Builds SkiaSharp paints for hatch fill styles by repeating a short line segment across a lattice
 * with a 2D path effect; empty and solid styles get a plain fill paint instead.
 */
using SkiaSharp;
using ObbeNex.Base;

namespace ObbeNex
{
    public class CHatchBrush
    {
        static SKPathEffect CreateHatchEffekt(float PenDicke, T_HatchStyle Style)
        {
            SKPath NewPath = new SKPath();
            // Worked example: PenDicke 1 gives Breite 4, so each segment spans -4..4 and the
            // lattice below repeats it every 8 units; neighbouring segments meet end to end and
            // form continuous lines.
            float Breite = PenDicke * 4;

            switch (Style)
            {
                // A null effect makes CreateHatch return a solid fill, so STYLE_LEER also yields a
                // filled paint here.
                case T_HatchStyle.STYLE_LEER:
                    return null;
                case T_HatchStyle.STYLE_SOLID:
                    return null;
                case T_HatchStyle.STYLE_HS_BDIAGONAL:
                    NewPath.MoveTo(-Breite, Breite);
                    NewPath.LineTo(Breite, -Breite);
                    break;
                case T_HatchStyle.STYLE_HS_CROSS:
                    NewPath.MoveTo(-Breite, 0);
                    NewPath.LineTo(+Breite, 0);
                    NewPath.MoveTo(0, -Breite);
                    NewPath.LineTo(0, +Breite);
                    break;
                case T_HatchStyle.STYLE_HS_DIAGCROSS:
                    NewPath.MoveTo(-Breite, Breite);
                    NewPath.LineTo(Breite, -Breite);
                    NewPath.MoveTo(-Breite, -Breite);
                    NewPath.LineTo(Breite, Breite);
                    break;
                case T_HatchStyle.STYLE_HS_FDIAGONAL:
                    NewPath.MoveTo(-Breite, -Breite);
                    NewPath.LineTo(Breite, Breite);
                    break;
                case T_HatchStyle.STYLE_HS_HORIZONTAL:
                    NewPath.MoveTo(-Breite, 0);
                    NewPath.LineTo(+Breite, 0);
                    break;
                case T_HatchStyle.STYLE_HS_VERTICAL:
                    NewPath.MoveTo(0, -Breite);
                    NewPath.LineTo(0, +Breite);

                    break;
            }
            // Scaling the lattice by 2 * Breite matches the segment length, which is what makes
            // the repeated segments join.
            SKPathEffect PathEffekt = SKPathEffect.Create2DPath(SKMatrix.MakeScale(Breite * 2, Breite * 2), NewPath);

            return PathEffekt;
        }

        public static SKPaint CreateHatch(float PenDicke, SKColor Clr, T_HatchStyle Style)
        {
            SKPathEffect PathEffekt = CreateHatchEffekt(PenDicke, Style);
            if (PathEffekt == null)
            {
                return new SKPaint { Color = Clr, Style = SKPaintStyle.Fill };
            }
            // The path effect only applies to stroked geometry, so the hatch paint is set to
            // stroke with the pen width.
            return new SKPaint { PathEffect = PathEffekt, Color = Clr, Style = SKPaintStyle.Stroke, StrokeWidth = PenDicke };
        }
    }
}
