using System;
using ObbeNex;

using FenbeVan.BasePolygon;


namespace DalbeBex.Berechnung.Eurocode2005

{
	public class CWindsogBerechnungsTyp_WalmdachTraufe : CWindsogBerechnungsTyp_Base_Eurocode2005_Walmdach
	{
		public CWindsogBerechnungsTyp_WalmdachTraufe()
			:base("Walmdach", "Traufe", "WalmdachTraufe")
		{ }

		public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
		{
			double AlphaRad = pKantenBerechnung.pBerechnungsObject.DachNeigung * Math.PI / 180;
			double B = GetTraufLaengeB(pKantenBerechnung);
			// Here B holds a length, not the e value itself; GetE derives that from it.
			AnlegenBereicheFG(WindsogBerechnung, "F", "G", "F", pKantenBerechnung, true, false, B);
			// H starts at this slope-corrected e/10 depth, where the F/G band ends.
			double Y3 = WindsogBerechnung.GetE(B, pKantenBerechnung) / 10.0;
			Y3 /= Math.Cos(AlphaRad);
			CRunden.SicherAufrunden(ref Y3, 2);    //<runde Y3 JEDES Mal auf "auf" - Punkt 4.4.3 (2) der DIN EN 1991-1-4:2010-12>
			AnlegenBereichStreifen(Y3, GrosseZahlBereich, "H", pKantenBerechnung, false);
			AnlegenBereichStreifen(0, GrosseZahlBereich, "I", pKantenBerechnung, false);
			// Triangular faces get a single M strip and return early, so they never get an N
			// region.
			if (IstDreiecksFlaeche(pKantenBerechnung))
			{
				AnlegenBereichStreifen(0, GrosseZahlBereich, "M", pKantenBerechnung, false);
				return;
			}
			double BpEdgeOther = GetOtherLaengeB(pKantenBerechnung);
			CEdge pEdge = pKantenBerechnung.pEdgeBerechnungsObject;
			CVertex p1 = pEdge.Vertices[0];
			CVertex p2 = pEdge.Vertices[1];
			// The end zone depth is e/2 taken from the other side's length, not from the eave.
			double AbstandsWert = WindsogBerechnung.GetE2(BpEdgeOther, pKantenBerechnung);
			// Called twice with the end points swapped so that M is laid from both ends of the
			// edge.
			AnlegenBereich(p1, p2, AbstandsWert, GrosseZahlBereich, "M", pKantenBerechnung, true, false, GrosseZahlBereich);
			AnlegenBereich(p2, p1, AbstandsWert, GrosseZahlBereich, "M", pKantenBerechnung, true, false, GrosseZahlBereich);
			// N starts at E2 and gets the edge length minus E2 as its extent; an edge of 10 with
			// E2 = 3 gives 7.
			AnlegenBereich(p1, p2, AbstandsWert, pEdge.GetLaenge() - AbstandsWert, GrosseZahlBereich, "N", pKantenBerechnung);
		}


		public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
		{
			CTabellenCPEWertArray.T_InitTabellenCPEWertArray cpeFunc = null;
			if (pBereich.Name == "F")
				cpeFunc = InitTabellenCPEWertArray_F_Walmdach;
			else if (pBereich.Name == "G")
				cpeFunc = InitTabellenCPEWertArray_G_Walmdach;
			else if (pBereich.Name == "H")
				cpeFunc = InitTabellenCPEWertArray_H_Walmdach;
			else if (pBereich.Name == "I")
				cpeFunc = InitTabellenCPEWertArray_I_Walmdach;
			else if (pBereich.Name == "M")
				cpeFunc = InitTabellenCPEWertArray_M_Walmdach;
			else if (pBereich.Name == "N")
				cpeFunc = InitTabellenCPEWertArray_N_Walmdach;
			// Names outside F, G, H, I, M and N leave cpeFunc null, which asserts and keeps the
			// old cpe.
			if (cpeFunc == null)
			{
				CObject.ASSERT(false);
				return;
			}
			pBereich.LastUndBeiwerte.cpe = BerechneCPE_Walmdach_DIN(WindsogBerechnung, pBereich, cpeFunc);
		}

	}
}
