/*
 * Android renderer for the shared CMyEntry control that tints the native text field's background
 * with the control's m_Android_BottomLineColor. The tint is applied once, when the renderer gets
 * its element.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using PlattformSpecific.Android.CustomRenderer;
using PlattformSpecific.Android.Base;


[assembly: ExportRenderer(typeof(ObbeNex.Base.CMyEntry), typeof(CMyEntry_CustomRenderer_Android))]
namespace PlattformSpecific.Android.CustomRenderer
{
    public class CMyEntry_CustomRenderer_Android : EntryRenderer
    {
        //-----------------------------------------------------------------------------
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="context"></param>
        public CMyEntry_CustomRenderer_Android(Context context) : base(context)
        {
        }

        //-----------------------------------------------------------------------------
        //es ist noch für das Anpassen der BottomLineColor drin
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            // Both are needed: the native view supplies the background drawable and the element
            // supplies the color.
            if (Control != null && Element != null)
            {
                if (Element is ObbeNex.Base.CMyEntry && this.Control != null)
                {
                    ObbeNex.Base.CMyEntry cmy = Element as ObbeNex.Base.CMyEntry;
                    // SrcIn keeps the drawable's shape and replaces its color, so the underline
                    // shows the configured color.
                    this.Control.Background.SetColorFilter(cmy.m_Android_BottomLineColor.ToAndroid(), global::Android.Graphics.PorterDuff.Mode.SrcIn);
                }
            }

        }
    }
}
