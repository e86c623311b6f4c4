// Stand-in for SkiaSharp.Views.Forms: the color conversion ToSKColor and the Helpers namespace.
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public static class Extensions
    {
        public static SKColor ToSKColor(this Color color)
        {
            return new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
        }
    }
}

namespace SkiaSharp.Views.Forms.Helpers
{
    // Only named in "using static" lines of FenbeVan (no member of it is used); the class makes them compile.
    public static class PropertyConverters { }
}
