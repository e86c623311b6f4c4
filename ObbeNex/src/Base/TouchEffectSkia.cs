using SkiaSharp.Views.Forms;
using TouchTracking;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    /// <summary>
    /// Touch effect for a Skia canvas: the platform reports locations in device-independent units
    /// relative to the view the effect is attached to (the canvas itself or a container around
    /// it); the handlers get them relative to the canvas and in Skia pixels.
    /// </summary>
    public class TouchEffectSkia : TouchEffect
    {
        View m_Canvas;
        double m_SkiaWidth;
        double m_SkiaHeight;

        public TouchEffectSkia(View _Canvas)
        {
            m_Canvas = _Canvas;
            // The pixel size of the surface is only known while painting.
            if (m_Canvas is SKCanvasView)
            {
                ((SKCanvasView)m_Canvas).PaintSurface += (s, e) =>
                {
                    m_SkiaWidth = e.Info.Width;
                    m_SkiaHeight = e.Info.Height;
                };
            }
        }

        public double FaktorScreenToSkiaX
        {
            get { return GetFaktor(m_SkiaWidth, m_Canvas.Width); }
        }

        public double FaktorScreenToSkiaY
        {
            get { return GetFaktor(m_SkiaHeight, m_Canvas.Height); }
        }

        /// <summary>
        /// Pixels per unit, e.g. 1080 pixels on a 360-unit wide view give 3. Before the first paint
        /// the display density is used.
        /// </summary>
        static double GetFaktor(double SkiaSize, double ViewSize)
        {
            if (SkiaSize <= 0 || ViewSize <= 0.001)
            {
                return COSDesignHelper.m_Density;
            }
            return SkiaSize / ViewSize;
        }

        public override void OnTouchAction(Element element, TouchActionEventArgs args)
        {
            double x = args.Location.X;
            double y = args.Location.Y;
            // Attached to a container: subtract the canvas position inside it. If the container is
            // not a parent of the canvas, the location is taken as it is.
            double dx = 0, dy = 0;
            Element e = m_Canvas;
            while (e != null && e != element)
            {
                if (e is VisualElement)
                {
                    dx += ((VisualElement)e).X;
                    dy += ((VisualElement)e).Y;
                }
                e = e.Parent;
            }
            if (e != null)
            {
                x -= dx;
                y -= dy;
            }
            base.OnTouchAction(element, new TouchActionEventArgs(args.Id, args.Type, new Point(x * FaktorScreenToSkiaX, y * FaktorScreenToSkiaY), args.IsInContact));
        }
    }
}
