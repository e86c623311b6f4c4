using System.Collections.Generic;
using ObbeNex;
using ObbeNex.Base;
using FenbeVan.BasePolygon;
using FenbeVan;
using DalbeBex.Berechnung.Eurocode2005;

namespace DalbeBex.Berechnung
{
    public class CWindsogBerechnungsTyp_Flachdach : CWindsogBerechnungsTyp_Base_Eurocode2005
    {
        #region Konstruktor
        public CWindsogBerechnungsTyp_Flachdach() : base("Flachdach", "Dachrand", "FlachdachDachrand")
        {
        }

        #endregion

        #region Funktionen


        // =================================================================
        public override void AnlegenBereiche(
            CWindsogBerechnung WindsogBerechnung,
            CKantenBerechnung pKantenBerechnung)
        {
            // The two vertices of the edge decide whether either end is an inner corner, which
            // changes how the F/G zone is created at that end.
            CEdge pEdge = pKantenBerechnung.pEdgeBerechnungsObject;
            CVertex pVertexStart = pEdge.p1;
            CVertex pVertexEnd = pEdge.p2;

            double WindSkalMax = 0;
            double WindSkalOhneAttika = 0;

            // "F" marks an edge end that gets an F zone. It is cleared below when that end is an
            // inner corner.
            string strValuesRand = "F";
            string strValuesRandNext = "F";
            // Edgelaenge is the edge length in the norm roof type. The e10 and e2 derived from it
            // are the inner and outer bounds of strip H.
            double Edgelaenge = pKantenBerechnung.pNormDachtypEdge.GetLaenge();
            double e10 = WindsogBerechnung.GetE10(Edgelaenge, pKantenBerechnung);
            double e2 = WindsogBerechnung.GetE2(Edgelaenge, pKantenBerechnung);

            // Bereich G liegt im Eckbereich innerhalb der Dachkonturen es gibt hier keine Attika sondern
            // die Fläche wird einfach weitergeführt.
            double OtherLaenge = pKantenBerechnung.pNormDachtyp.GetOtherLaenge(Edgelaenge);
            // e10 of the other roof length is computed once and used for whichever end is an inner
            // corner. At an outer corner both scale values stay 0.
            double WindSkalOhneAttikaOtherLen = WindsogBerechnung.GetE10(OtherLaenge, pKantenBerechnung);
            if (pVertexStart.Inneneck == T_EckTyp.InnenEckig)
            {
                WindSkalMax = WindSkalOhneAttikaOtherLen;
                strValuesRand = "";
            }
            if (pVertexEnd.Inneneck == T_EckTyp.InnenEckig)
            {
                WindSkalOhneAttika = WindSkalOhneAttikaOtherLen;
                strValuesRandNext = "";
            }

            AnlegenBereicheFG(WindsogBerechnung, strValuesRand, "G", strValuesRandNext, pKantenBerechnung, false, false, pKantenBerechnung.pNormDachtypEdge.GetLaenge(), true, WindSkalMax, WindSkalOhneAttika);

            AnlegenBereichStreifen(e10, e2, "H", pKantenBerechnung, false);
            AnlegenBereichStreifen(e2, GrosseZahlBereich, "I", pKantenBerechnung, false);
        }

        // ================================================================
        public override void BerechneCPE(
            CWindsogBerechnung WindsogBerechnung,
            CBerechnungsObjectBereich pBereich)
        {
            // die Attikahöhe wird im Zusammenhang mit den Faktoren 'F' und 'G' zur Bestimmung der cpe-Werte benötigt
            CKantenBerechnung pKanteBerechnung = pBereich.pKantenBerechnung;
            // Stays 0 unless the norm roof type is a flat roof, in which case the parapet height
            // comes from its dialog. With 0, every zone takes the path without a parapet.
            double Attikahoehe = 0;
            double Wandhoehe = WindsogBerechnung.GetWirksameHoehe(pKanteBerechnung);
            if ((pKanteBerechnung.pNormDachtyp is CNormDachtypFlachdach) &&
                (((CNormDachtypFlachdach)pKanteBerechnung.pNormDachtyp) != null) &&
                (((CNormDachtypFlachdach)pKanteBerechnung.pNormDachtyp).GetTyp() == T_BaseNormDachtyp.Flachdach))
            {
                Attikahoehe = ((CNormDachtypFlachdach)pKanteBerechnung.pNormDachtyp).Dialog.m_Attika;
            }

            // für die beiden Bereiche F und G gelten die Nomogramme in Abhängigkeit des Attikawertes
            
            if ((pBereich.Name == "F" || pBereich.Name=="G") && (Wandhoehe > 0.0001) && (Attikahoehe > 0.0001))
            {
                // The parapet height is divided by the wall height minus the parapet. For example,
                // Wandhoehe 10 and Attikahoehe 0.5 give 0.5 / 9.5 ≈ 0.053, which falls in the band
                // from 0.05 to 0.10.
                BerechneCPE_MitAttika(WindsogBerechnung, pBereich, Attikahoehe / (Wandhoehe - Attikahoehe));
            }
            else
            {
                BerechneCPE_OhneAttika(WindsogBerechnung, pBereich);                
            }
        }

        // ============================================================
        private static void BerechneCPE_OhneAttika(
            CWindsogBerechnung WindsogBerechnung,  
            CBerechnungsObjectBereich pBereich)
        {
            CKantenBerechnung pKanteBerechnung = pBereich.pKantenBerechnung;
            CObject.ASSERT(pKanteBerechnung.pNormDachtyp != null);
            CObject.ASSERT(pKanteBerechnung.pNormDachtyp.GetTyp() == T_BaseNormDachtyp.Flachdach);

            if (pBereich.Name == "F")
            {
                pBereich.LastUndBeiwerte.cpe = WindsogBerechnung.BerechneCPE(-1.8, -2.5);
            }
            else if (pBereich.Name == "G")
            {
                pBereich.LastUndBeiwerte.cpe = WindsogBerechnung.BerechneCPE(-1.2, -2.0);
            }
            else if (pBereich.Name == "H")
            {
                pBereich.LastUndBeiwerte.cpe = WindsogBerechnung.BerechneCPE(-0.7, -1.2);
            }
            else if (pBereich.Name == "I")
            {
                pBereich.LastUndBeiwerte.cpe = -(0.6);
            }
            else
            {
                // Any other zone name asserts and receives -99.99.
                CObject.ASSERT(false);
                pBereich.LastUndBeiwerte.cpe = -99.99;
            }
        }

        // =========================================================
        private static void BerechneCPE_MitAttika(
            CWindsogBerechnung WindsogBerechnung,
            CBerechnungsObjectBereich pBereich,
            double Faktor)
        {
            // Faktor: 0.0 <= Faktor <= 0.025
            if (Faktor <= 0.025)
            {
                // Each band interpolates both coefficients linearly between its breakpoints 0,
                // 0.025, 0.05 and 0.10. Any zone other than F is handled as G, and the caller
                // passes only F and G.
                if (pBereich.Name == "F")
                {
                    pBereich.LastUndBeiwerte.cpe = WindsogBerechnung.BerechneCPE(
                        CLineareInterpolation.Calc(Faktor, 0.0, (-1.8), 0.025, (-1.6)),
                        CLineareInterpolation.Calc(Faktor, 0.0, (-2.5), 0.025, (-2.2)));
                }
                else
                {
                    pBereich.LastUndBeiwerte.cpe = WindsogBerechnung.BerechneCPE(
                        CLineareInterpolation.Calc(Faktor, 0.0, (-1.2), 0.025, (-1.1)),
                        CLineareInterpolation.Calc(Faktor, 0.0, (-2.0), 0.025, (-1.8)));
                }
            }
            // Faktor: 0.025 < Faktor <= 0.05
            else if (Faktor <= 0.05)
            {
                if (pBereich.Name == "F")
                {
                    // Example: Faktor 0.0375 lies halfway between 0.025 and 0.05, so F gets
                    // BerechneCPE(-1.5, -2.1).
                    pBereich.LastUndBeiwerte.cpe = WindsogBerechnung.BerechneCPE(
                        CLineareInterpolation.Calc(Faktor, 0.025, (-1.6), 0.05, (-1.4)),
                        CLineareInterpolation.Calc(Faktor, 0.025, (-2.2), 0.05, (-2.0)));
                }
                else
                {
                    pBereich.LastUndBeiwerte.cpe = WindsogBerechnung.BerechneCPE(
                        CLineareInterpolation.Calc(Faktor, 0.025, (-1.1), 0.05, (-0.9)),
                        CLineareInterpolation.Calc(Faktor, 0.025, (-1.8), 0.05, (-1.6)));
                }
            }
            // Faktor: 0.05 < Faktor <= 0.10
            else if (Faktor <= 0.10)
            {
                if (pBereich.Name == "F")
                {
                    pBereich.LastUndBeiwerte.cpe = WindsogBerechnung.BerechneCPE(
                        CLineareInterpolation.Calc(Faktor, 0.05, (-1.4), 0.10, (-1.2)),
                        CLineareInterpolation.Calc(Faktor, 0.05, (-2.0), 0.10, (-1.8)));
                }
                else
                {
                    pBereich.LastUndBeiwerte.cpe = WindsogBerechnung.BerechneCPE(
                        CLineareInterpolation.Calc(Faktor, 0.05, (-0.9), 0.10, (-0.8)),
                        CLineareInterpolation.Calc(Faktor, 0.05, (-1.6), 0.10, (-1.4)));
                }
            }
            else
            {
                // Above 0.10 the values stay at those of the 0.10 breakpoint, so taller parapets
                // change nothing further.
                if (pBereich.Name == "F")
                {
                    pBereich.LastUndBeiwerte.cpe = WindsogBerechnung.BerechneCPE(
                        (-1.2),
                        (-1.8));
                }
                else
                {
                    pBereich.LastUndBeiwerte.cpe = WindsogBerechnung.BerechneCPE(
                        (-0.8),
                        (-1.4));
                }
            }
        }
        #endregion
    }
}
