/*
 * Preview step that checks the whole plan. A warning label above the preview shows the error text
 * of the last polygon-set build. Before the wizard reaches this step it counts as visible. Once
 * the wizard has passed it or is about to enter it, it rebuilds the set and stays visible only if
 * that build failed.
 */
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using Xamarin.Forms;

namespace FenbeVan.Assistenten
{
    /// <summary>
    /// Assistenten Schritt zum Vorschau für den Grundriss
    /// mit der Möglichkeit einen Gesamtcheck vor zu nehmen
    /// </summary>
    public class CAssistentSchritt_DachtypGrundrissGesamtEingabeCheck : CAssistentSchritt_2DVorschauPolygonSetBase
    {
        private Label m_WarnungLabel;

        public CAssistentSchritt_DachtypGrundrissGesamtEingabeCheck(CAssistentMainPage _Parent, CAssistentSchritt_DachtypWahl _DachtypWahl) : base(_Parent, _DachtypWahl, "Grundriss prüfen")
        {
        }

        public override void OnFirstEnterPage()
        {
            base.OnFirstEnterPage();

            m_WarnungLabel = CCommon.CreateLabel("");
            m_WarnungLabel.TextColor = MFColors.m_Warnung;
        }

        public override void AddContent(bool bIsHorizontal, StackLayout Parent)
        {
            Parent.Children.Add(m_WarnungLabel);

            // The warning text is set after the base has refreshed the polygon set, so it reflects
            // the current build.
            base.AddContent(bIsHorizontal, Parent);

            m_WarnungLabel.Text = CSuccessResult.GetFehlermeldung(SuccessResultBuildPolygonSet);
        }

        public override bool IsVisible()
        {
            if (!m_DachtypWahl.ShowGrundrissEingabeLinie())
                return false;

            if (!m_Parent.IstVergangenheitOderNextCurrentPage(this))
                return true;

            // Building here lets a successful plan skip the check page.
            UpdateLastPolygonSet();
            return !CSuccessResult.Success(SuccessResultBuildPolygonSet);
        }
    }
}
