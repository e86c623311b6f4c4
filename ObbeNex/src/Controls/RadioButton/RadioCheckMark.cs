/*
 * Draws a round radio mark with SkiaSharp: a ring, plus a filled inner dot when the control
 * reports itself checked. The abstract base does the drawing and asks subclasses for the checked
 * state. RadioCheckMark keeps that state in a field and redraws when it changes. A change to the
 * bindable background color also triggers a redraw.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using SkiaSharp;
using SkiaSharp.Views.Forms;

using ObbeNex.Base;

namespace ObbeNex.Controls.RadioButton
{
    public abstract class BaseRadioCheckMarkCanvsaView : SKCanvasView
    {

        /// <summary>
        /// The default is white, but the constructor sets the window background color.
        /// </summary>
        static public readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(
            propertyName: "m_BackgroundColor",
             returnType: typeof(Color),
             declaringType: typeof(BaseRadioCheckMarkCanvsaView),
             defaultValue: Color.White,
             defaultBindingMode: BindingMode.OneWay,
             validateValue: null,
             propertyChanged: OnBackgroundColorChanged);

        public Color m_BackgroundColor
        {
            set { SetValue(BackgroundColorProperty, value); }
            get { return (Color)GetValue(BackgroundColorProperty); }
        }

        private static void OnBackgroundColorChanged(BindableObject bindable,
        object oldValue, object newValue)
        {
            BaseRadioCheckMarkCanvsaView ctrl = (BaseRadioCheckMarkCanvsaView)bindable;
            ctrl.InvalidateSurface();
        }

     
        public BaseRadioCheckMarkCanvsaView():base()
        {
            m_BackgroundColor = MFColors.m_ColorWindowBackground;
            WidthRequest = CCommon.DefaultIconSize / 2;
            HeightRequest = CCommon.DefaultIconSize / 2;

            PaintSurface += SkiaCtrl_PaintSurface;
        }

        protected abstract bool IsChecked();


        /// <summary>
        /// Returns before layout has given a width, since scale divides by Width.
        /// </summary>
        void SkiaCtrl_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            if (Width == 0) return;
            
            bool IsChecked = this.IsChecked();

            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            canvas.Clear(MFColors.m_ColorWindowBackground.ToSKColor());

            // Pixels per layout unit. Df is one layout unit in pixels and is used as the line
            // width and the margin.
            var scale = (double)info.Width / Width;

            float Df = (float)(1 * scale);

            Color ColorFrame = IsChecked ? MFColors.m_MFBlau : Color.Gray;
            Color ColorMarker = IsChecked ? MFColors.m_MFBlau : Color.Gray; ;

            // When the blue or gray equals the background, white is used instead so that the ring
            // and the dot stay visible.
            if (m_BackgroundColor.Equals(ColorMarker)) ColorMarker = Color.White;
            if (m_BackgroundColor.Equals(ColorFrame)) ColorFrame = Color.White;

            SKPaint fill_Frame = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = ColorFrame.ToSKColor(),
                StrokeWidth = Df,
                IsAntialias = true
            };

            SKPaint fill = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = m_BackgroundColor.ToSKColor(),
                IsAntialias = true
            };

          
            canvas.DrawRect(0f, 0f, info.Width, info.Height, fill);

            // Example: a 48 pixel surface on a 24 unit view gives scale 2 and Df 2, a ring radius
            // of 24 - 2.4 = 21.6 and a dot radius of min(10.8, 15.6) = 10.8. The halves are
            // integer divisions, so odd pixel sizes round down.
            float r = Math.Min(info.Width / 2, info.Height / 2) - (1.2f * Df);

            canvas.DrawCircle(info.Width / 2, info.Height / 2, r, fill_Frame);

            if(IsChecked)
            {
                float r2 = Math.Min(r/2, r - (3 * Df));
                fill.Color = ColorMarker.ToSKColor();
                canvas.DrawCircle(info.Width / 2, info.Height / 2, r2, fill);
            }

        }
    }

    public class RadioCheckMark : BaseRadioCheckMarkCanvsaView
    {
        bool _Checked;
        public bool m_Checked
        {
            get { return _Checked; }
            set { _Checked = value; InvalidateSurface(); }
        }

        public RadioCheckMark():base()
        {

        }

        protected override bool IsChecked()
        {
            return m_Checked;
        }
    }

}
