// Stand-in for SkiaSharp.Views.Forms (SKCanvasView): a Xamarin.Forms view whose PaintSurface is raised
// into an SKSurface on request (headless host: no render loop; SnapshotPng renders the view as PNG).
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public class SKCanvasView : View
    {
        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        // true, solange die Zeichnung seit InvalidateSurface nicht neu gerendert wurde
        public bool IsSurfaceInvalid { get; private set; } = true;

        public void InvalidateSurface()
        {
            IsSurfaceInvalid = true;
        }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            PaintSurface?.Invoke(this, e);
        }

        /// <summary>
        /// Host side: renders the view into a surface of its size (Width/Height; the given size when
        /// the view has none yet) and returns the PNG bytes.
        /// </summary>
        public byte[] SnapshotPng(int width = 0, int height = 0)
        {
            int w = Width > 0 ? (int)Math.Ceiling(Width) : (width > 0 ? width : (int)Math.Max(WidthRequest, 1));
            int h = Height > 0 ? (int)Math.Ceiling(Height) : (height > 0 ? height : (int)Math.Max(HeightRequest, 1));
            var Info = new SKImageInfo(w, h, SKImageInfo.PlatformColorType, SKAlphaType.Premul);
            using (var Surface = SKSurface.Create(Info))
            {
                Surface.Canvas.Clear(SKColors.Transparent);
                OnPaintSurface(new SKPaintSurfaceEventArgs(Surface, Info));
                Surface.Canvas.Flush();
                IsSurfaceInvalid = false;
                using (var Image = Surface.Snapshot())
                using (var Data = Image.Encode(SKEncodedImageFormat.Png, 100))
                {
                    return Data.ToArray();
                }
            }
        }
    }
}
