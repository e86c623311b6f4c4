/*
 * Sets up the wind-suction zones along the verge edge of a mono-pitch roof and computes each
 * zone's cpe value from a table chosen by the zone's name. AnlegenBereiche takes the heights of
 * the edge's two vertices and has the subclass name the two F fields. It lays out an F, G90, F
 * sequence through AnlegenBereicheFG, then adds the H90 and I90 strips further in. GetCPEWertArray
 * maps each zone name to its table initialiser, and BerechneCPE uses that mapping later when it
 * computes cpe for a created zone.
 */
using FenbeVan;
using ObbeNex;


namespace DalbeBex.Berechnung.Eurocode2005
   {
   public abstract class CWindsogBerechnungsTyp_PultdachOrtgang_Base : CWindsogBerechnungsTyp_Base_Eurocode2005_Pultdach
      {
      /// <summary>
      /// Gets z1 and z2 from the edge's first and second vertex. Every name returned must be one
      /// that GetCPEWertArray maps, or building the items asserts.
      /// </summary>
      protected abstract void GetFNamen(double z1, double z2, out string NameF1, out string NameF2);

			public CWindsogBerechnungsTyp_PultdachOrtgang_Base(
				string _Haupttyp,
				string _Bezeichnung,
				string _BerechnungsName)
				: base(_Haupttyp, _Bezeichnung, _BerechnungsName)
				{
				}

			public override void AnlegenBereiche(
				DalbeBex.Berechnung.CWindsogBerechnung WindsogBerechnung,
				DalbeBex.Berechnung.CKantenBerechnung pKantenBerechnung)
				{
				// The same width b feeds the F/G layout and the e2 and e10 distances.
				double b = CBaseWindsogBerechnungsTyp.GetOtherLaengeB( pKantenBerechnung);

				FenbeVan.BasePolygon.CEdge edge = pKantenBerechnung.GetOriginalEdge();

				FenbeVan.BasePolygon.CVertex vertex0 = edge.Vertices[0];
				FenbeVan.BasePolygon.CVertex vertex1 = edge.Vertices[1];

				string NameF1;
				string NameF2;


				string NameG90 = "G90";

				double NeigungDeg = pKantenBerechnung.pBerechnungsObject.DachNeigung;


				GetFNamen( vertex0.z, vertex1.z, out NameF1, out NameF2); // liefert die beiden Namen für die F-Felder in Abhängigkeit von den Höhen der Punkte z1 und z2


				CModus_AnlegenBereicheFG x = new CModus_AnlegenBereicheFG();


				// Each item pairs a zone name with its cpe table initialiser and the roof pitch.
				CModus_AnlegenBereiche_Item ItemF1 = new CModus_AnlegenBereiche_Item( NameF1, this.GetCPEWertArray(NameF1), NeigungDeg );
				CModus_AnlegenBereiche_Item ItemF2 = new CModus_AnlegenBereiche_Item( NameF2, this.GetCPEWertArray(NameF2), NeigungDeg );
				CModus_AnlegenBereiche_Item ItemG90 = new CModus_AnlegenBereiche_Item( NameG90, this.GetCPEWertArray(NameG90), NeigungDeg );



				// The order puts G90 between the two F fields, F1 at the first vertex's side.
				x.InitModus_FGF(
					ItemF1,
					ItemG90,
					ItemF2
					);

				this.AnlegenBereicheFG(
					x,
					WindsogBerechnung,
					NameF1,
					NameG90,
					NameF2,
					pKantenBerechnung,
					false,
					true,
					b );


				double e2 = WindsogBerechnung.GetE2( b, pKantenBerechnung );
				double e10 = WindsogBerechnung.GetE10( b, pKantenBerechnung );

				// The H90 strip runs from e10 to e2, and I90 continues from e2 up to
				// GrosseZahlBereich. Together they cover the area behind the F/G fields.
				AnlegenBereichStreifen( e10, e2, "H90", pKantenBerechnung, false );

				AnlegenBereichStreifen( e2, GrosseZahlBereich, "I90", pKantenBerechnung, false );
				}


			/// <summary>
			/// Returns null for a null or empty name and asserts for an unknown name. Each known
			/// name gets a new delegate to its static table initialiser.
			/// </summary>
			CTabellenCPEWertArray.T_InitTabellenCPEWertArray GetCPEWertArray( string Name )
				{
				if (string.IsNullOrEmpty(Name)) { return null; }

				if (Name == PultdachNameFhoch) return new  CTabellenCPEWertArray.T_InitTabellenCPEWertArray( CWindsogBerechnungsTyp_Base_Eurocode2005_Pultdach.InitTabellenCPEWertArray_Fhoch );
				if (Name == PultdachNameFtief) return new CTabellenCPEWertArray.T_InitTabellenCPEWertArray(CWindsogBerechnungsTyp_Base_Eurocode2005_Pultdach.InitTabellenCPEWertArray_Ftief);
				if (Name == "G90") return new CTabellenCPEWertArray.T_InitTabellenCPEWertArray(CWindsogBerechnungsTyp_Base_Eurocode2005_Pultdach.InitTabellenCPEWertArray_G90);
				if (Name == "H90") return new CTabellenCPEWertArray.T_InitTabellenCPEWertArray(CWindsogBerechnungsTyp_Base_Eurocode2005_Pultdach.InitTabellenCPEWertArray_H90);
				if (Name == "I90") return new CTabellenCPEWertArray.T_InitTabellenCPEWertArray(CWindsogBerechnungsTyp_Base_Eurocode2005_Pultdach.InitTabellenCPEWertArray_I90);

				CObject.ASSERT(false);
				return null;
				}

			public override void BerechneCPE(
				DalbeBex.Berechnung.CWindsogBerechnung WindsogBerechnung,
				CBerechnungsObjectBereich pBereich)
				{
				// A null result means the zone's name has no table, so cpe is left unchanged.
				CTabellenCPEWertArray.T_InitTabellenCPEWertArray InitTabellenCPEWertArray = this.GetCPEWertArray(pBereich.Name);

				if (InitTabellenCPEWertArray == null)
					{
					CObject.ASSERT(false);
					return;
					}

				pBereich.LastUndBeiwerte.cpe = WindsogBerechnung.BerechneCPE(pBereich, InitTabellenCPEWertArray);
				}
			}
	}
