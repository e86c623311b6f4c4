/*
 * Adds the ridge band J to a duopitch roof edge and gives it a coefficient. The band is only laid
 * when BraucheBereichJ asks for it, and its depth comes from the eave length. BerechneCPE picks
 * the duopitch or troughed table before BerechneCPE_Satteldach applies it.
 */
using System;
using ObbeNex;

namespace DalbeBex.Berechnung.Eurocode2005
{
	public class CWindsogBerechnungsTyp_SteildachFirst : CWindsogBerechnungsTyp_Base_Eurocode2005_Satteldach
	{
		public CWindsogBerechnungsTyp_SteildachFirst()
			: base("Satteldach", "First", "SatteldachFirst")
		{ }

		public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
		{
			if (BraucheBereichJ(pKantenBerechnung.pBerechnungsObject))
			{
				double AlphaRad = pKantenBerechnung.pBerechnungsObject.DachNeigung * Math.PI / 180;
				double B = GetTraufLaengeB(pKantenBerechnung);

				// e/10 is turned into a length along the slope; a 45° pitch makes a horizontal
				// depth of 1.0 about 1.414.
				double Y3 = WindsogBerechnung.GetE(B, pKantenBerechnung) / 10.0;
				Y3 /= Math.Cos(AlphaRad);
				CRunden.SicherAufrunden(ref Y3, 2);    //<runde Y3 JEDES Mal auf "auf"  - Punkt 4.4.3 (2) der DIN EN 1991-1-4:2010-12>
				AnlegenBereichStreifen(0, Y3, "J", pKantenBerechnung, false);
			}
		}


		public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
		{
			CTabellenCPEWertArray.T_InitTabellenCPEWertArray cpeFunc = null;
			if (pBereich.Name == "J")
				cpeFunc = GetCPEFctSattelOderTrogdach(WindsogBerechnung, pBereich.pKantenBerechnung, InitTabellenCPEWertArray_J0_Satteldach, InitTabellenCPEWertArray_J0_Trogdach);
			// Any name other than J leaves cpeFunc null, which asserts and leaves cpe untouched.
			if (cpeFunc == null)
			{
				CObject.ASSERT(false);
				return;
			}
			pBereich.LastUndBeiwerte.cpe = BerechneCPE_Satteldach(WindsogBerechnung, pBereich, cpeFunc);
		}
	}
}
