/*
 * Manages one active filter for a list page. A filter button opens the filter page, reusing the
 * current filter or creating a new one, and a second button clears the filter and refreshes the
 * list. Subclasses supply filter creation and the list refresh. AddShortcutImages must run before
 * Reset, because Reset uses the clear button that it creates.
 */
namespace ObbeNex.Pages
{
    public abstract class CFilterVerwaltung
    {
        public IFilterMainPage m_CurFilter;

        PageBaseWithProgress m_Parent;

        ObbeNex.Base.CShortcutImage m_BtnFilter;
        ObbeNex.Base.CShortcutImage m_BtnFilterAus;

        public abstract IFilterMainPage CreateFilter();
        protected abstract void UpdateListeNow();
        public CFilterVerwaltung(PageBaseWithProgress _Parent)
        {
            m_Parent = _Parent;
        }
        public void Reset()
        {
            m_CurFilter = null;
            m_BtnFilterAus.IsVisible = false;
            UpdateListeNow();
        }
        public void ShowFilter(ObbeNex.DocView.CDocument Doc)
        {
            IFilterMainPage Filter = m_CurFilter;
            if (Filter == null)
                Filter = CreateFilter();
            // If CreateFilter returns null, no page opens; the page start is not awaited, so
            // ShowFilter returns at once.
            if (Filter != null)
                _ = m_Parent.StartNewPage(new CFilterMainPage(Filter, Doc, this), true);
        }



        public void AddShortcutImages(ObbeNex.DocView.CDocument Doc)
        {
            m_BtnFilter = m_Parent.AddShortcutImageButton("Filter.png"   , () => ShowFilter(Doc));
            m_BtnFilterAus = m_Parent.AddShortcutImageButton("NoFilter.png", () => Reset());
            m_BtnFilterAus.IsVisible = (m_CurFilter != null);
        }
    }
}
