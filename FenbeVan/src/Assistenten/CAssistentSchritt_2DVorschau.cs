/*
 * Builds the plan-view preview for the roof chosen in the roof-type step. The base polygon set is
 * handed to CCreateAufsichtPolygonSet.Create together with sight-line settings taken from the
 * selected roof. A flat roof turns on the left sight line. A pitched roof supplies its roof count
 * in the row and, when a terraced section is set, the section's start and usable length along the
 * first edge. The step is hidden when the roof-type step does not show the plan input line.
 */
using ObbeNex.AssistentBase;
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using FenbeVan.DachTypen;
using FenbeVan.Dachtypen;
using Xamarin.Forms;

namespace FenbeVan.Assistenten
{
    /// <summary>
    /// Assistenten Schritt zum Vorschau für den Grundriss
    /// </summary>
    public class CAssistentSchritt_2DVorschau : CAssistentSchritt_2DVorschauPolygonSetBase
    {
        public CAssistentSchritt_2DVorschau(CAssistentMainPage _Parent, CAssistentSchritt_DachtypWahl _DachtypWahl) : base(_Parent, _DachtypWahl, "Vorschau")
        {
        }

        /// <summary>
        /// Returns the selected roof only if it is a pitched-roof type, otherwise null;
        /// GetFlachdach does the same for flat roofs.
        /// </summary>
        protected CBaseSteildachFlaechenTyp GetSteildach()
        {
            CBaseFlaechenTyp Dach = m_DachtypWahl.GetSelectedItem();
            if (Dach == null)
                return null;

            if (!(Dach is CBaseSteildachFlaechenTyp))
                return null;

            return (CBaseSteildachFlaechenTyp)Dach;
        }

        protected CBaseFlachdachFlaechenTyp GetFlachdach()
        {
            CBaseFlaechenTyp Dach = m_DachtypWahl.GetSelectedItem();
            if (Dach == null)
                return null;

            if (!(Dach is CBaseFlachdachFlaechenTyp))
                return null;

            return (CBaseFlachdachFlaechenTyp)Dach;
        }


        protected override CPolygonSet BuildPolygonSet()
        {
            var PolySet = base.BuildPolygonSet();

            // Only a flat-roof selection turns on the left sight line.
            bool bShowSichtlinieLinks = GetFlachdach() != null;

            bool bSichtlinieReihenhaus = false;
            double Sichtlinie = 0.0;
            double MaxLSichtlinie = 0.0;
            // Stays 1 unless a pitched roof is selected.
            int AnzahlDach = 1;
            {
                var SteilDach = GetSteildach();
                if (SteilDach != null)
                {
                    AnzahlDach = SteilDach.m_AnzahlDaecherInReihe;
                    if (SteilDach.m_bMitReihenhausAbschnitt)
                    {
                        // The first edge's length is used as the full length, so the base set
                        // needs at least one edge here.
                        var polygon = PolySet.Edges[0];

                        bSichtlinieReihenhaus = true;

                        // Example: edge length 20, start offset 3 and end offset 2 give a maximum
                        // sight-line length of 15, starting at 3.
                        MaxLSichtlinie = polygon.GetLaenge() - SteilDach.m_ReihenhausAbschnittStartLinks - SteilDach.m_ReihenhausAbschnittEndeRechts;
                        Sichtlinie = SteilDach.m_ReihenhausAbschnittStartLinks;
                    }
                }
            }

            return CCreateAufsichtPolygonSet.Create(PolySet, bShowSichtlinieLinks, bSichtlinieReihenhaus, Sichtlinie, MaxLSichtlinie, AnzahlDach);
        }

        public override bool IsVisible()
        {
            if (!m_DachtypWahl.ShowGrundrissEingabeLinie())
                return false;

            return base.IsVisible();
        }
    }
}
