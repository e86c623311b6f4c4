// Stand-in for SkiaSharp.Views.Forms: color conversions (Extensions) and the Helpers namespace.
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public static class Extensions
    {
        public static SKColor ToSKColor(this Color color)
        {
            return new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
        }

        public static Color ToFormsColor(this SKColor color)
        {
            return Color.FromRgba(color.Red, color.Green, color.Blue, color.Alpha);
        }
    }
}

namespace SkiaSharp.Views.Forms.Helpers
{
    public static class PropertyConverters
    {
        // Farbe aus Text ("#RRGGBB", "#AARRGGBB")
        public static SKColor ParseSKColor(string value)
        {
            return SKColor.Parse(value);
        }
    }
}
