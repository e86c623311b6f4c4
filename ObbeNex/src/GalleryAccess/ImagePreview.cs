/*
 * Shows one thumbnail inside a zoomable image control that acts as its own image source. The bound
 * SourceDataProperty holds a function that returns image bytes, and GetImage calls it and wraps
 * the result in a memory stream. The remaining interface members fix the count at one image at
 * index zero and leave the drawing, zoom and button hooks without effect.
 */
using System;
using PlattformSpecific.GalleryAccess;
using ObbeNex.Controls;
using SkiaSharp.Views.Forms;
using SkiaSharp;
using Xamarin.Forms;

namespace ObbeNex.GalleryAccess
{
    public class ImagePreview : ImageWithZoom, IPageShowImages
    {
        //================================================================================
        public static readonly BindableProperty SourceDataProperty = BindableProperty.Create(propertyName: "m_SourceDataProperty", returnType: typeof(Func<byte[]>),
            declaringType: typeof(ImagePreview), defaultValue: default(byte[]), defaultBindingMode: BindingMode.OneWay);

        public Func<byte[]> m_SourceDataProperty
        {
            get { return (Func<byte[]>)GetValue(SourceDataProperty); }
            set { SetValue(SourceDataProperty, value); }
        }

        public ImagePreview() : base(null)
        {
            // Registers itself as the image provider, so the base control reads its image through
            // GetImage below.
            SetParent(this);
            // With an empty no-data text, nothing is shown when no bytes are available.
            m_TextKeineDaten = "";
            m_bSupportPinchPan = false; // geht hier nicht anders
        }

        public Label GetUeberschriftLabel()
        {
            return null;
        }

        public string GetTextLadeBild()
        {
            return "Lade Bild";
        }

        //----------------------
        // IPageShowImages
        //----------------------
        public System.IO.Stream GetImage()
        {
            var Func = m_SourceDataProperty;
            if (Func == null) return null;
            byte[] Data = Func();
            // The function is called on every request, so no bytes are kept here; a missing
            // function, or null from it, gives null.
            return (Data == null) ? null : new System.IO.MemoryStream(Data);
        }

        public int GetImageCount()
        {
            return 1;
        }

        public int GetCurIndex()
        {
            return 0;
        }

        public void OnZoomChanged()
        {
        }

        public void OnButtonClicked(bool bIncr)
        {
        }

        public void SetModified(bool bModified = true)
        {
        }

        public virtual bool SpecialPaintCanvas(SKPaintSurfaceEventArgs args, ImageWithZoom ParentImage)
        {
            return false;
        }
        public virtual void PostDrawImage(SKPaintSurfaceEventArgs args, ImageWithZoom ParentImage)
        {
        }
        public void PostProcessImage(ref SKImage img)
        {
        }

        public SKPaint GetSKPaintForDrawImage()
        {
            return null;
        }

    }
}
