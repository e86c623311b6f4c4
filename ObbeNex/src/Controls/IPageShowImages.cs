/*
 * Callbacks through which an image viewer control gets its heading, loading text, image stream and
 * index, and reports zoom, navigation and edits.
 */
using ObbeNex.Base;
using SkiaSharp;
using System.IO;
using Xamarin.Forms;

namespace ObbeNex.Controls
{
    public interface IPageShowImages
    {
        Label GetUeberschriftLabel();
        string GetTextLadeBild();
        Stream GetImage();
        int GetImageCount();
        int GetCurIndex();
        void OnZoomChanged();
        void OnButtonClicked(bool bIncr);
        void SetModified(bool bModified = true);
        bool SpecialPaintCanvas(SkiaSharp.Views.Forms.SKPaintSurfaceEventArgs args, ImageWithZoom ParentImage);
        void PostDrawImage(SkiaSharp.Views.Forms.SKPaintSurfaceEventArgs args, ImageWithZoom ParentImage);
        /// <summary>
        /// The image is passed by ref, so the implementer can swap in a different image instance.
        /// </summary>
        void PostProcessImage(ref SKImage img);
        SKPaint GetSKPaintForDrawImage();
    }
}
