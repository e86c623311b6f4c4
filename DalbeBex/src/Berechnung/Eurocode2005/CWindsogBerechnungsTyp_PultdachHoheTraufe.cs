/*
 * Lays out and evaluates wind suction areas for a mono-pitch roof loaded at its high eaves. Only
 * the first roof in a row (RelIndexDachInReihe 0) gets F180 and G180 areas, and the H180 strip
 * then starts behind them; later roofs get H180 from the edge. BerechneCPE picks the table by area
 * name and scales the H180 value by the roof's place in the row.
 */
using System;
using ObbeNex;

namespace DalbeBex.Berechnung.Eurocode2005
{
    public class CWindsogBerechnungsTyp_PultdachHoheTraufe : CWindsogBerechnungsTyp_Base_Eurocode2005_Pultdach
    {
        public CWindsogBerechnungsTyp_PultdachHoheTraufe()
            : base("Pultdach", "hoheTraufe", "PultDachHoheTraufe")
        {
        }

        public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            double Neigundsrad = pKantenBerechnung.pBerechnungsObject.DachNeigung * Math.PI / 180.0;
            double b_t = GetTraufLaengeB(pKantenBerechnung);
            double h_FG = 0.0;
            if (pKantenBerechnung.pBerechnungsObject.RelIndexDachInReihe == 0)
            {
                AnlegenBereicheFG(WindsogBerechnung, "F180", "G180", "F180", pKantenBerechnung, true, false, b_t);
                // The F/G depth is e/10 in plan, then divided by the cosine of the pitch to give
                // the length along the slope. For example, e = 20 m at 60° gives 2 / 0.5 = 4 m.
                h_FG = WindsogBerechnung.GetE(b_t, pKantenBerechnung) / 10;
                h_FG /= Math.Cos(Neigundsrad);
                CRunden.SicherAufrunden(ref h_FG, 2);
            }

            AnlegenBereichStreifen(h_FG, GrosseZahlBereich, "H180", pKantenBerechnung, false);
        }
        public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
        {
            CTabellenCPEWertArray.T_InitTabellenCPEWertArray InitTabellenCPEWertArray_ = null;

            if (pBereich.Name == "F180")
                InitTabellenCPEWertArray_ = CWindsogBerechnungsTyp_Base_Eurocode2005_Pultdach.InitTabellenCPEWertArray_F180;

            else if (pBereich.Name == "G180")
                InitTabellenCPEWertArray_ = CWindsogBerechnungsTyp_Base_Eurocode2005_Pultdach.InitTabellenCPEWertArray_G180;

            else if (pBereich.Name == "H180")
                InitTabellenCPEWertArray_ = CWindsogBerechnungsTyp_Base_Eurocode2005_Pultdach.InitTabellenCPEWertArray_H180;

            // An unknown area name asserts and returns, which leaves cpe unchanged.
            if (InitTabellenCPEWertArray_ == null)
            {
                ObbeNex.CObject.ASSERT(false);
                return;
            }

            double Faktor = 1;
            // Delegate equality holds when target and method match, so this is true only for the
            // H180 table.
            if (InitTabellenCPEWertArray_ == new CTabellenCPEWertArray.T_InitTabellenCPEWertArray(CWindsogBerechnungsTyp_Base_Eurocode2005_Pultdach.InitTabellenCPEWertArray_H180))
            {
                if (pBereich.pBerechnungsObjectZugehoerig.RelIndexDachInReihe == 0)
                {
                    Faktor = 1;
                }
                else if (pBereich.pBerechnungsObjectZugehoerig.RelIndexDachInReihe == 1)
                {
                    Faktor = 0.8;
                }
                else if (pBereich.pBerechnungsObjectZugehoerig.RelIndexDachInReihe == 2)
                {
                    Faktor = 0.6;
                }
                else
                {
                    // A row index above 2 asserts and keeps the factor at 1.
                    ObbeNex.CObject.ASSERT(false);
                }
            }
            pBereich.LastUndBeiwerte.cpe = Faktor * WindsogBerechnung.BerechneCPE(pBereich, InitTabellenCPEWertArray_);
        }
    }
}
