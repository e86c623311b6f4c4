/*
 * Creates the wind-suction regions along the eave of a duopitch or troughed roof and computes
 * their coefficients. F0, G0, F0 are only laid when BraucheBereichF0G0 allows it. H0 then starts
 * behind their band, and I0 always spans the face from the edge. BerechneCPE picks the duopitch or
 * troughed table per name and reduces H0 and I0 for two particular positions in a row of roofs.
 */
using System;
using ObbeNex;
using FenbeVan.BasePolygon;
using FenbeVan.DachTypen;
using Xamarin.Forms;


namespace DalbeBex.Berechnung.Eurocode2005

{
	public class CWindsogBerechnungsTyp_SteildachTraufe : CWindsogBerechnungsTyp_Base_Eurocode2005_Satteldach
	{
		public CWindsogBerechnungsTyp_SteildachTraufe()
			:base("Satteldach", "Traufe", "SatteldachTraufe") { }

		public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
		{
			double AlphaRad = pKantenBerechnung.pBerechnungsObject.DachNeigung * Math.PI / 180;
			double B = GetTraufLaengeB(pKantenBerechnung);
			// Without the F0/G0 band, Y3 stays 0 and H0 begins directly at the eave.
			double Y3 = 0;
			if (BraucheBereichF0G0(pKantenBerechnung.pBerechnungsObject))
			{
				AnlegenBereicheFG(WindsogBerechnung, "F0", "G0", "F0", pKantenBerechnung, true, false, B);
				// This is the same slope-corrected e/10 depth as the F0/G0 band, so H0 starts
				// where that band ends; e = 10 at a 0° pitch gives 1.0.
				Y3 = WindsogBerechnung.GetE(B, pKantenBerechnung) / 10.0;
				Y3 /= Math.Cos(AlphaRad);
				CRunden.SicherAufrunden(ref Y3, 2);    //<runde Y3 JEDES Mal auf "auf"  - Punkt 4.4.3 (2) der DIN EN 1991-1-4:2010-12>
			}
			AnlegenBereichStreifen(Y3, GrosseZahlBereich, "H0", pKantenBerechnung, false);
			AnlegenBereichStreifen(0, GrosseZahlBereich, "I0", pKantenBerechnung, false);
		}



		public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
		{
			CTabellenCPEWertArray.T_InitTabellenCPEWertArray cpeFunc = null;
			if (pBereich.Name == "F0")
				cpeFunc = GetCPEFctSattelOderTrogdach(WindsogBerechnung, pBereich.pKantenBerechnung, InitTabellenCPEWertArray_F0_Satteldach, InitTabellenCPEWertArray_F0_Trogdach);
			else if (pBereich.Name == "G0")
				cpeFunc = GetCPEFctSattelOderTrogdach(WindsogBerechnung, pBereich.pKantenBerechnung, InitTabellenCPEWertArray_G0_Satteldach, InitTabellenCPEWertArray_G0_Trogdach);
			else if (pBereich.Name == "H0")
				cpeFunc = GetCPEFctSattelOderTrogdach(WindsogBerechnung, pBereich.pKantenBerechnung, InitTabellenCPEWertArray_H0_Satteldach, InitTabellenCPEWertArray_H0_Trogdach);
			else if (pBereich.Name == "I0")
				cpeFunc = GetCPEFctSattelOderTrogdach(WindsogBerechnung, pBereich.pKantenBerechnung, InitTabellenCPEWertArray_I0_Satteldach, InitTabellenCPEWertArray_I0_Trogdach);

			if (cpeFunc == null)
			{
				CObject.ASSERT(false);
				return;
			}
			// The factor defaults to 1. Only the two named row-index constants lower it to 0.8 or
			// 0.6; any other index leaves the table value unscaled.
			double Faktor = 1;
			if (pBereich.Name == "H0")
				switch (pBereich.pBerechnungsObjectZugehoerig.RelIndexDachInReihe)
				{
					case CDachReihen.RelIndexDachInReihe_0_8_CPE_ohne_Bereich_J_ohne_FG: Faktor = 0.8; break;
					case CDachReihen.RelIndexDachInReihe_0_6_CPE_ohne_Bereich_J_ohne_FG: Faktor = 0.6; break;
				}
			else if (pBereich.Name == "I0")
				switch (pBereich.pBerechnungsObjectZugehoerig.RelIndexDachInReihe)
				{
					case CDachReihen.RelIndexDachInReihe_0_8_CPE_ohne_Bereich_J_ohne_FG: Faktor = 0.8; break;
					case CDachReihen.RelIndexDachInReihe_0_6_CPE_ohne_Bereich_J_ohne_FG: Faktor = 0.6; break;
				}

			// Example: a table value of −0.5 with the 0.6 row constant gives −0.3.
			pBereich.LastUndBeiwerte.cpe = Faktor * BerechneCPE_Satteldach(WindsogBerechnung, pBereich, cpeFunc);
		}

	}
}
