/*
 * Builds the wind-suction regions for the low-eave edge of a mono-pitch roof and gives each region
 * its external pressure coefficient. AnlegenBereiche lays F0, G0, F0 along the eave only for the
 * first roof in a row, then adds an H0 strip that starts where that band ends. BerechneCPE later
 * maps each region name to its table and scales H0 by the roof's position in the row. For roofs
 * behind the first, it also caps H0 against a pressure value.
 */
using System;
using ObbeNex;
using SkiaSharp;
using Xamarin.Forms;

namespace DalbeBex.Berechnung.Eurocode2005

{
	public class CWindsogBerechnungsTyp_PultdachNiedrigeTraufe : CWindsogBerechnungsTyp_Base_Eurocode2005_Pultdach
	{
		public CWindsogBerechnungsTyp_PultdachNiedrigeTraufe()
			:base("Pultdach", "niedrige Traufe", "PultDachNiedrigeTraufe") {}

		public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
		{
			double AlphaRad = pKantenBerechnung.pBerechnungsObject.DachNeigung * Math.PI / 180;
			double B = GetTraufLaengeB(pKantenBerechnung);
			// Stays 0 for roofs after the first, so the H0 strip then starts directly at the edge.
			double Y3 = 0;
			//F & G
			if (pKantenBerechnung.pBerechnungsObject.RelIndexDachInReihe == 0)
			{
				AnlegenBereicheFG(WindsogBerechnung, "F0", "G0", "F0", pKantenBerechnung, true, false, B);
				// Band depth is e/10 measured along the slope: with e = 12 and a 30° pitch, 1.2 /
				// cos 30° ≈ 1.386 before rounding up.
				Y3 = WindsogBerechnung.GetE(B, pKantenBerechnung) / 10.0;
				Y3 /= Math.Cos(AlphaRad);
				CRunden.SicherAufrunden(ref Y3, 2);    //<runde Y3 JEDES Mal auf "auf"  - Punkt 4.4.3 (2) der DIN EN 1991-1-4:2010-12>
			}
			//H
			AnlegenBereichStreifen(Y3, GrosseZahlBereich, "H0", pKantenBerechnung, false);
		}

		public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
		{
			CTabellenCPEWertArray.T_InitTabellenCPEWertArray cpeFunc = null;
			if (pBereich.Name == "F0")
				cpeFunc = InitTabellenCPEWertArray_F0;
			else if (pBereich.Name == "G0")
				cpeFunc = InitTabellenCPEWertArray_G0;
			else if (pBereich.Name == "H0")
				cpeFunc = InitTabellenCPEWertArray_H0;

			if (cpeFunc == null)
			{
				CObject.ASSERT(false);
				return;
			}
			// Only H0 is scaled: row index 0, 1 and 2 give 1.0, 0.8 and 0.6, while F0 and G0 keep
			// 1.
			double Faktor = 1;
			if (cpeFunc == InitTabellenCPEWertArray_H0)
				if (pBereich.pBerechnungsObjectZugehoerig.RelIndexDachInReihe == 0)
					Faktor = 1.0;
				else if (pBereich.pBerechnungsObjectZugehoerig.RelIndexDachInReihe == 1)
					Faktor = 0.8;
				else if (pBereich.pBerechnungsObjectZugehoerig.RelIndexDachInReihe == 2)
					Faktor = 0.6;
				else
					CObject.ASSERT(false);

			pBereich.LastUndBeiwerte.cpe = Faktor * WindsogBerechnung.BerechneCPE(pBereich, cpeFunc);
			//<hinten hohe Zahlen, vorne evtl. Druck>
			if(cpeFunc == InitTabellenCPEWertArray_H0)
				if (pBereich.pBerechnungsObjectZugehoerig.RelIndexDachInReihe > 0)
				{
					// Worked case: row index 1 with a table value of −0.7 gives −0.56. A pressure
					// table value of 1.0 gives −0.4, and Math.Min keeps the more negative −0.56.
					double Hochzug_Druck_cpe_VieleDuecher = -0.4 * WindsogBerechnung.BerechneCPE(pBereich, InitTabellenCPEWertArray_H0_Druck);
					pBereich.LastUndBeiwerte.cpe = Math.Min(pBereich.LastUndBeiwerte.cpe, Hochzug_Druck_cpe_VieleDuecher);
				}
		}
	}
}
