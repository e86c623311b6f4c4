using SkiaSharp;

namespace ObbeNex.Base
{
    public static class SkiaHelper
    {
        /// <summary>
        /// Umgebendes Rechteck des Textes mit dem Paint (relativ zur Grundlinie).
        /// </summary>
        public static SKRect MeasureText(string Text, SKPaint Paint)
        {
            SKRect Bounds = new SKRect();
            Paint.MeasureText(Text ?? "", ref Bounds);
            return Bounds;
        }
    }
}
