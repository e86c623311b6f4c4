/*
 * Connects a polygon-set canvas to the parent page's bottom toolbar. It creates the canvas, binds
 * it to the polygon set and manages a toggle button for showing all dimensions. The button appears
 * only while the canvas reports hidden dimensions. The toolbar is refreshed only when that changes
 * whether any shortcut is visible.
 */
using ObbeNex.Base;
using Xamarin.Forms;
using ObbeNex.Pages;
using FenbeVan.BasePolygon;

namespace FenbeVan.Pages
{
    public class PagePolygonSetHelper : PagePolygonSetHelperBase
    {
        protected CPolygonSet m_PolygonSet;
        protected PageBaseWithProgress eo;

        private CShortcutImage m_ShowAlleMasseBtn;
        public PagePolygonSetHelper(CPolygonSet _PolygonSet, PageBaseWithProgress _Parent)
        {
            eo = _Parent;
            m_PolygonSet = _PolygonSet;
        }

        protected override void InitSkiaCtrl(PolygonSetCanvas _Skia)
        {
            _Skia.VerticalOptions = LayoutOptions.FillAndExpand;
            _Skia.HorizontalOptions = LayoutOptions.FillAndExpand;
            _Skia.m_PolygonSet = m_PolygonSet;
            // From here the canvas reports whether dimensions are hidden, which drives the
            // visibility of the show-all button.
            _Skia.OnHiddenBemassungen += OnHiddenBemassungen;
        }

        private void OnHiddenBemassungen(object sender, bool bHasHiddenBemassung)
        {
            // Compares toolbar visibility before and after: if the button was the only visible
            // shortcut and gets hidden, the count goes from 1 to 0 and the page must relayout its
            // toolbar. A change from 2 to 1 needs nothing.
            var bOldVisible = eo.m_ToolbarUnten.GetVisibleShortcutItemLength() > 0;
            if (m_ShowAlleMasseBtn != null) m_ShowAlleMasseBtn.IsVisible = bHasHiddenBemassung;
            var bNewVisible = eo.m_ToolbarUnten.GetVisibleShortcutItemLength() > 0;
            if(bOldVisible != bNewVisible)
            {
                eo.UpdateShowToolbarUnten();
            }
        }

        protected override PolygonSetCanvas CreateSkiaCtrl()
        {
            // Reading m_Skia anywhere in this class creates and initialises the canvas on first
            // access.
            return new PolygonSetCanvas(T_ShowBemassung.AutoPos, eo.GetUeberschriftLabel());
        }

        public View GetMainView()
        {
            return m_Skia;
        }

        public void AddShortcutMenueEintraege(bool bHasShowAlleMasseBtn = true)
        {
            // The button is created once and reused on later calls; it is only added to the
            // toolbar when asked. Its highlight is synced with the canvas either way.
            if (m_ShowAlleMasseBtn == null)
                m_ShowAlleMasseBtn = eo.m_ToolbarUnten.CreateShortcutImageButton("bemassung.png", ToggleBemassung);

            if(bHasShowAlleMasseBtn)
                eo.m_ToolbarUnten.AddShortcut(m_ShowAlleMasseBtn);

            UpdateBkColor_ShowAlleMasseBtn();
        }

        private void UpdateBkColor_ShowAlleMasseBtn()
        {
            m_ShowAlleMasseBtn.ShowSelected(m_Skia.GetShowAlleMasse());
        }

        private void ToggleBemassung()
        {
            // Flips the canvas setting, then updates the button's selected look to match.
            m_Skia.SetShowAlleMasse(!m_Skia.GetShowAlleMasse());
            UpdateBkColor_ShowAlleMasseBtn();
        }
        public void RemoveAllTouchEffekte()
        {
            m_Skia.RemoveTouchEffekt();
        }
        public void AddTouchEffekt_Selection()
        {
            m_Skia.AddTouchEffekt();
        }
    }
}
