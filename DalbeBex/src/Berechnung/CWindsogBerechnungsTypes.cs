/*
 * Two wind-suction calculation types built on CBaseWindsogBerechnungsTyp. The
 * "IgnoriereBerechnung" type leaves both overrides empty. The worst-case type reads a cpe value
 * and an area size from
 * CNormDachtyp_DefaultBeiFuerAutomatikUnbekannteLinie.HabeCPEundBereichsgroesse. AnlegenBereiche
 * uses that size to lay out one strip per edge, and BerechneCPE then writes the cpe into each area
 * it is given.
 */
using FenbeVan.BasePolygon;
using DalbeBex.Types;

namespace DalbeBex.Berechnung
{
    public class CWindsogBerechnungsTyp_IgnoriereBerechnung : CBaseWindsogBerechnungsTyp
    {
        public CWindsogBerechnungsTyp_IgnoriereBerechnung()
            : base("IgnoriereBerechnung", "Dachrand", "IgnoriereBerechnungDachrand")
        {

        }
        /// <summary>
        /// Creates no areas, so for this type BerechneCPE has nothing to act on.
        /// </summary>
        public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
        }

        public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
        {
        }
    }

    public class CWindsogBerechnungsTyp_WorstCase : CBaseWindsogBerechnungsTyp
    {
        public CWindsogBerechnungsTyp_WorstCase()
            : base("worst-case", "worst-case", "worst-case")
        {

        }
        public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            double cpe, sy;

            if (!CNormDachtyp_DefaultBeiFuerAutomatikUnbekannteLinie.HabeCPEundBereichsgroesse(WindsogBerechnung, pKantenBerechnung.pBerechnungsObject, out cpe, out sy))
            {
                ObbeNex.CObject.ASSERT(false);
                // If the lookup fails, GrosseZahlBereich is used as the strip width, so an area is
                // still created.
                sy = GrosseZahlBereich;
            }
            // A single strip runs from 0 to sy and carries the label "$W$"; every edge gets
            // exactly one area of this type.
            AnlegenBereichStreifen(0, sy, "$W$", pKantenBerechnung, false);
        }

        public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
        {
            double cpe, sy;
            if (!CNormDachtyp_DefaultBeiFuerAutomatikUnbekannteLinie.HabeCPEundBereichsgroesse(WindsogBerechnung, pBereich.pKantenBerechnung.pBerechnungsObject, out cpe, out sy))
            {
                ObbeNex.CObject.ASSERT(false);
                // This fallback is written when the lookup fails, so the area still receives a cpe
                // value.
                cpe = -99.99;
            }
            pBereich.LastUndBeiwerte.cpe = cpe;
        }
    }
}
