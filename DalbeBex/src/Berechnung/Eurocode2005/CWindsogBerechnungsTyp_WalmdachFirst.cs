/*
 * Lays the K strip along the ridge of a hipped roof and computes its coefficient from the
 * hipped-roof table. If GetBreiteK finds no width, no region is created at all.
 */
using ObbeNex;

using FenbeVan.BasePolygon;


namespace DalbeBex.Berechnung.Eurocode2005

{
	public class CWindsogBerechnungsTyp_WalmdachFirst : CWindsogBerechnungsTyp_Base_Eurocode2005_Walmdach
	{
		public CWindsogBerechnungsTyp_WalmdachFirst()
			:base("Walmdach", "First", "WalmdachFirst") { }

		public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
		{
			double BreiteK;
			// A false result means no width could be derived, so the edge gets no K region.
			if (!GetBreiteK(WindsogBerechnung, pKantenBerechnung, out BreiteK))
				return;
			//K
			AnlegenBereichStreifen(0, BreiteK, "K", pKantenBerechnung, false);
		}

		public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
		{
			CTabellenCPEWertArray.T_InitTabellenCPEWertArray cpeFunc = null;
			// K is the only name this edge type produces; any other name asserts and keeps its
			// cpe.
			if (pBereich.Name == "K")
				cpeFunc = InitTabellenCPEWertArray_K_Walmdach;
			if (cpeFunc == null)
			{
				CObject.ASSERT(false);
				return;
			}
			pBereich.LastUndBeiwerte.cpe = BerechneCPE_Walmdach_DIN(WindsogBerechnung, pBereich, cpeFunc);
		}

	}
}
