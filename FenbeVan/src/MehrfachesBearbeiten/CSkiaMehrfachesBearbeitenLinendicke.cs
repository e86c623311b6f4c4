using SkiaSharp.Views.Forms;
using SkiaSharp.Views;
using SkiaSharp;
using FenbeVan.Pages;
using FenbeVan.Dialoge;

namespace FenbeVan.MehrfachesBearbeiten
{
    /// <summary>
    /// Skia Control für die Darstellung einer Liniendickenauswahl
    /// </summary>
    class CSkiaMehrfachesBearbeitenLinendicke : CSkiaMehrfachesBearbeitenLineStyleBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_ParentOption"></param>
        /// <param name="_ParentPage"></param>
        public CSkiaMehrfachesBearbeitenLinendicke(CMehrfachesBearbeitenOptionLinienStil _ParentOption, PageMehrfachesBearbeiten _ParentPage)
            : base(_ParentOption, _ParentPage)
        { }

        /// <summary>
        /// Event 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected override void SkiaCtrl_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            // No value means the selected elements have no common line thickness, so the preview
            // shows only the background colour.
            if(!m_ParentOption.m_CurLiniendicke.HasValue)
            {
                //Hintergrundfarbe bestimmen und zeichnen
                args.Surface.Canvas.Clear(GetBKColor().ToSKColor());
                // Returning here means the base drawing never runs without a thickness value.
                return;
            }
            // Only reached when a common thickness exists.
            base.SkiaCtrl_PaintSurface(sender, args);
        }
    }
}
