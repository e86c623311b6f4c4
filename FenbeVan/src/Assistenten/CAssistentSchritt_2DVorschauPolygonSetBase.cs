/*
 * Shared base for wizard steps that show a polygon-set preview in a canvas. The canvas is created
 * on first entry, takes its dark-mode support from the roof-type step and may rotate the set to
 * fit. AddContent places the canvas in the parent, refreshes the last polygon set and hands it to
 * the canvas.
 */
using ObbeNex.AssistentBase;
using FenbeVan.BasePolygon;
using Xamarin.Forms;

namespace FenbeVan.Assistenten
{
    /// <summary>
    /// Assistenten Schritt zum Vorschau für den Grundriss
    /// </summary>
    public class CAssistentSchritt_2DVorschauPolygonSetBase : CAssistentSchritt_VorschauPolygonSetBase
    {
        private PolygonSetCanvas m_SkiaCtrl;

        public CAssistentSchritt_2DVorschauPolygonSetBase(CAssistentMainPage _Parent, CAssistentSchritt_DachtypWahl _DachtypWahl, string _Name) : base(_Parent, _DachtypWahl, _Name)
        {
        }

        public override void OnFirstEnterPage()
        {
            base.OnFirstEnterPage();

            m_SkiaCtrl = new PolygonSetCanvas(T_ShowBemassung.AutoPos, GetUeberschriftLabel());
            m_SkiaCtrl.m_bSupportDarkMode = m_DachtypWahl.VorschauSupportDarkMode();
            m_SkiaCtrl.m_bDarfPolygonSetDrehenZumEinpassen = true;
        }


        public override void AddContent(bool bIsHorizontal, StackLayout Parent)
        {
            // Relies on OnFirstEnterPage having run, since the canvas is created there.
            Parent.Children.Add(m_SkiaCtrl);

            UpdateLastPolygonSet();

            // The set is refreshed first so the canvas gets the current build rather than an older
            // one.
            m_SkiaCtrl.m_PolygonSet = m_LastPolygonSet;
        }
    }
}
