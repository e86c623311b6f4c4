/*
 * Creates the canvas lazily: the first read of m_Skia calls CreateSkiaCtrl and then InitSkiaCtrl,
 * exactly once. Subclass fields those methods use must be set before that first read. Assigning
 * m_Skia skips InitSkiaCtrl, and assigning null makes the next read build a new canvas.
 */
using ObbeNex.Base;
using ObbeNex.Pages;
using FenbeVan.BasePolygon;
using FenbeVan.Pages;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace FenbeVan.Pages
{
    public abstract class PagePolygonSetHelperBase
    {
        private PolygonSetCanvas _Skia;
        protected abstract PolygonSetCanvas CreateSkiaCtrl();
        protected abstract void InitSkiaCtrl(PolygonSetCanvas _Skia);
        public PolygonSetCanvas m_Skia { get
            { 
                CreateControls();
                return _Skia;
            }
            set
            {
                _Skia=value;
            }
        }

        protected virtual void CreateControls()
        {
            if (_Skia == null)
            {
                _Skia = CreateSkiaCtrl();
                InitSkiaCtrl(_Skia);
            }
        }
    }
}
