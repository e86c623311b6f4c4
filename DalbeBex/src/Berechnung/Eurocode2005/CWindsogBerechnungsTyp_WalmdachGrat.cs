/*
 * Creates the L and J strips along a hip of a hipped roof, each as wide as a distance measured
 * from the hip line. The widths start as e/10 values taken along the eave base line: one from the
 * other side's length and one from the eave length. GetBreiteAmGrat then converts each value into
 * a distance from the hip edge.
 */
using ObbeNex;

using FenbeVan.BasePolygon;


namespace DalbeBex.Berechnung.Eurocode2005

{
	public class CWindsogBerechnungsTyp_WalmdachGrat : CWindsogBerechnungsTyp_Base_Eurocode2005_Walmdach
	{
		public CWindsogBerechnungsTyp_WalmdachGrat()
			:base("Walmdach", "Grat", "WalmdachGrat") { }

		/// <summary>
		/// Walks e10 along the base line between the eave and the hip, then returns the X part of
		/// the 3D distance from that point to the hip edge. With a base line of 8 and e10 = 2, the
		/// point lies at fraction 0.25. Any failed lookup asserts and falls back to the unconverted
		/// e10.
		/// </summary>
		private static double GetBreiteAmGrat(CKantenBerechnung pKantenBerechnung, double e10)
		{
			CEdge pNormDachtypEdge = pKantenBerechnung.pNormDachtypEdge;
			if (!pNormDachtypEdge.IstEigenschaft("Grat"))
			{
				CObject.ASSERT(false);
				return e10;
			}
			CEdge pTraufeNormDachform = GetTraufe(pKantenBerechnung);
			if (pTraufeNormDachform == null)
			{
				CObject.ASSERT(false);
				return e10;
			}
			CVertex v1;
			CVertex v2;
			if (!GetBasisVertices(pTraufeNormDachform, pNormDachtypEdge, out v1, out v2))
			{
				CObject.ASSERT(false);
				return e10;
			}
			CEdge TraufeAbstandsZone = new CEdge(v1, v2);
			CVertex pVertex_auf = TraufeAbstandsZone.GetPointOnEdge(e10 / TraufeAbstandsZone.GetLaenge());
			double DistX;
			double DistY;
			pNormDachtypEdge.GetAbstand3D(pVertex_auf.x, pVertex_auf.y, pVertex_auf.z, out DistX, out DistY);
			return DistX;
		}


		public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
		{
			double BpEdgeOther = GetOtherLaengeB(pKantenBerechnung);
			double BpEdgeTraufe = GetTraufLaengeB(pKantenBerechnung);

			// L uses e/10 of the other side's length and J uses e/10 of the eave length, so the
			// two strips can differ in width.
			double E10_Other = WindsogBerechnung.GetE10(BpEdgeOther, pKantenBerechnung);
			double E10_Traufe = WindsogBerechnung.GetE10(BpEdgeTraufe, pKantenBerechnung);

			double m1 = GetBreiteAmGrat(pKantenBerechnung, E10_Other);
			double m2 = GetBreiteAmGrat(pKantenBerechnung, E10_Traufe);

			AnlegenBereichStreifen(0, m1, "L", pKantenBerechnung, true);
			AnlegenBereichStreifen(0, m2, "J", pKantenBerechnung, true);
		}


		public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
		{
			CTabellenCPEWertArray.T_InitTabellenCPEWertArray cpeFunc = null;
			// Only J and L occur on a hip; any other name asserts and leaves cpe unchanged.
			if (pBereich.Name == "J")
				cpeFunc = InitTabellenCPEWertArray_J_Walmdach;
			else if (pBereich.Name == "L")
				cpeFunc = InitTabellenCPEWertArray_L_Walmdach;
			if (cpeFunc == null)
			{
				CObject.ASSERT(false);
				return;
			}
			pBereich.LastUndBeiwerte.cpe = BerechneCPE_Walmdach_DIN(WindsogBerechnung, pBereich, cpeFunc);
		}

	}
}
