/*
 * Sets up the wind-suction regions along the verge of a duopitch or troughed roof and gives each
 * its pressure coefficient. AnlegenBereiche picks which side carries F90 from the heights of the
 * unlifted edge and builds one mode item per F/G region with its table and slope. It lays these
 * along the edge using the other side's length, then adds the H90 and I90 strips. GetCPEWertArray
 * is the shared name-to-table map, used both while laying regions and later in BerechneCPE.
 */
using ObbeNex;

using FenbeVan.BasePolygon;


namespace DalbeBex.Berechnung.Eurocode2005

{
	public class CWindsogBerechnungsTyp_SteildachOrtgang : CWindsogBerechnungsTyp_Base_Eurocode2005_Satteldach
	{
		public CWindsogBerechnungsTyp_SteildachOrtgang()
			:base("Satteldach", "Ortgang", "SatteldachOrtgang") { }

		private void GetFNamen(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung, double z1, double z2, out string NameF1, out string NameF2)
		{
			// Which end counts as the uplift side flips between duopitch and troughed roofs: with
			// z1 = 5 and z2 = 3, a duopitch roof gives true and a troughed roof gives false.
			bool Hochzug;
			if (IstSatteldach(WindsogBerechnung, pKantenBerechnung))
				Hochzug = z1 > z2;
			else
				Hochzug = z1 < z2;
			// Only one side gets F90; the other name is left empty, and GetCPEWertArray returns
			// null for it.
			if (Hochzug)
			{
				NameF1 = "";
				NameF2 = "F90";
			}
			else
			{
				NameF1 = "F90";
				NameF2 = "";
			}
		}

		public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
		{
			// Region depths on the verge come from the length of the other edge, not this one.
			double BpEdgeOther = GetOtherLaengeB(pKantenBerechnung);

			string NameF1, NameF2;
			string NameG = "G90";
			//<nicht pKantenBerechnung.pEdgeBerechnungsObject.Vertices - mit Hochzug, sondern die originale Kante holen - ohne Hochzug>
			CEdge pOriginalEdge = pKantenBerechnung.GetOriginalEdge();
			CVertex p1 = pOriginalEdge.Vertices[0];
			CVertex p2 = pOriginalEdge.Vertices[1];
			// NeigungDeg carries the roof slope in degrees into each mode item.
			double NeigungDeg = pKantenBerechnung.pBerechnungsObject.DachNeigung;
			GetFNamen(WindsogBerechnung, pKantenBerechnung, p1.z, p2.z, out NameF1, out NameF2);
			// The three items are passed in F, G, F order, matching the name order handed to
			// AnlegenBereicheFG below.
			CModus_AnlegenBereicheFG Modus = new CModus_AnlegenBereicheFG();
			CModus_AnlegenBereiche_Item Modus_F = new CModus_AnlegenBereiche_Item(NameF1, GetCPEWertArray(WindsogBerechnung, pKantenBerechnung, NameF1), NeigungDeg);
			CModus_AnlegenBereiche_Item Modus_G = new CModus_AnlegenBereiche_Item(NameG, GetCPEWertArray(WindsogBerechnung, pKantenBerechnung, NameG), NeigungDeg);
			CModus_AnlegenBereiche_Item Modus_nF = new CModus_AnlegenBereiche_Item(NameF2, GetCPEWertArray(WindsogBerechnung, pKantenBerechnung, NameF2), NeigungDeg);
			Modus.InitModus_FGF(Modus_F, Modus_G, Modus_nF);
			AnlegenBereicheFG(Modus, WindsogBerechnung, NameF1, NameG, NameF2, pKantenBerechnung, false, true, BpEdgeOther);
			//H & I90
			double E2 = WindsogBerechnung.GetE2(BpEdgeOther, pKantenBerechnung);
			double E10 = WindsogBerechnung.GetE10(BpEdgeOther, pKantenBerechnung);
			AnlegenBereichStreifen(E10, E2, "H90", pKantenBerechnung, false);
			AnlegenBereichStreifen(E2, GrosseZahlBereich, "I90", pKantenBerechnung, false);
		}

		private CTabellenCPEWertArray.T_InitTabellenCPEWertArray GetCPEWertArray(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung, string Name)
		{
			// An empty name is expected for the F side without F90 and returns null without
			// asserting.
			if (string.IsNullOrEmpty(Name))
				return null;
			if (Name == "F90")
				return GetCPEFctSattelOderTrogdach(WindsogBerechnung, pKantenBerechnung, InitTabellenCPEWertArray_F90_Satteldach, InitTabellenCPEWertArray_F90_Trogdach);
			if (Name == "G90")
				return GetCPEFctSattelOderTrogdach(WindsogBerechnung, pKantenBerechnung, InitTabellenCPEWertArray_G90_Satteldach, InitTabellenCPEWertArray_G90_Trogdach);
			if (Name == "H90")
				return GetCPEFctSattelOderTrogdach(WindsogBerechnung, pKantenBerechnung, InitTabellenCPEWertArray_H90_Satteldach, InitTabellenCPEWertArray_H90_Trogdach);
			if (Name == "I90")
				return GetCPEFctSattelOderTrogdach(WindsogBerechnung, pKantenBerechnung, InitTabellenCPEWertArray_I90_Satteldach, InitTabellenCPEWertArray_I90_Trogdach);
			// Unknown names assert and yield null, and BerechneCPE then treats that as an error
			// too.
			CObject.ASSERT(false);
			return null;
		}


		public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
		{
			CTabellenCPEWertArray.T_InitTabellenCPEWertArray cpeFunc = GetCPEWertArray(WindsogBerechnung, pBereich.pKantenBerechnung, pBereich.Name);
			if (cpeFunc == null)
			{
				CObject.ASSERT(false);
				return;
			}
			pBereich.LastUndBeiwerte.cpe = BerechneCPE_Satteldach(WindsogBerechnung, pBereich, cpeFunc);
		}

	}
}
