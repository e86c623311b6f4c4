/*
 * Defines the Satteldach Traufe type under Fachregel 2009. AnlegenBereiche derives e from the eave
 * length, creates an edge strip "T" of that depth and an interior strip "I0" of depth
 * GrosseZahlBereich. BerechneCPE selects, for each name, a Satteldach or Trogdach table through
 * GetCPEFctSattelOderTrogdach. It then computes cpe with BerechneCPE_Satteldach_Fachregel2009. The
 * layout mirrors the Pultdach low-eave type; only the table choice and the final wrapper differ.
 */
using ObbeNex;
using FenbeVan;
using SkiaSharp;
using Xamarin.Forms;

namespace DalbeBex.Berechnung.Fachregel2009
{
    public class CWindsogBerechnungsTyp_Satteldach_Fachregel2009Traufe : CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach
    {
        //------------------------------------------------------------------------------
        public CWindsogBerechnungsTyp_Satteldach_Fachregel2009Traufe() : base("Satteldach Fachregel 2009",
                                                                          "Traufe",
                                                                          "Satteldach_Fachregel2009Traufe")
        {
        }


        //------------------------------------------------------------------------------
        public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            double trauflaenge = GetTrauflaenge(pKantenBerechnung);

            // The Traufe variant of the e helper is fed with the eave length. No minimum is
            // imposed, in contrast to the Ortgang types, which clamp e to 1.5.
            double e = GetE8_BeachteZiegelmass_WieFuerTraufe(WindsogBerechnung, trauflaenge, pKantenBerechnung);


            // The edge strip "T" has width 0 and the computed depth e.
            AnlegenBereichStreifen(WStreifen: 0,
                                   HStreifen: e,
                                   Name: "T",
                                   pKantenBerechnung,
                                   Filterbar: false);

            // The interior strip "I0" uses GrosseZahlBereich as its depth.
            AnlegenBereichStreifen(WStreifen: 0,
                                   HStreifen: GrosseZahlBereich,
                                   Name: "I0",
                                   pKantenBerechnung,
                                   Filterbar: false);
        }


        //------------------------------------------------------------------------------
        public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
        {
            // Remains null unless the name is "T" or "I0".
            CTabellenCPEWertArray.T_InitTabellenCPEWertArray WerteTabelleAufruf = null;

            if (pBereich.Name == "T")
            {
                // The helper returns either the Satteldach or the Trogdach Traufe initialiser for
                // this region's edge.
                WerteTabelleAufruf = GetCPEFctSattelOderTrogdach(WindsogBerechnung, 
                                                                 pBereich.pKantenBerechnung, 
                                                                 CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Satteldach_Fachregel2009_Traufe,
                                                                 CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Trogdach_Fachregel2009_Traufe);
            }
            else if (pBereich.Name == "I0")
            {
                // The interior zone gets the same Satteldach or Trogdach choice, using the Innen0
                // tables.
                WerteTabelleAufruf = GetCPEFctSattelOderTrogdach(WindsogBerechnung,
                                                                 pBereich.pKantenBerechnung,
                                                                 CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Satteldach_Fachregel2009_Innen0,
                                                                 CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Trogdach_Fachregel2009_Innen0);
            }

            // When the name did not match, or the helper returned null, the method asserts and
            // leaves cpe as it was.
            if (WerteTabelleAufruf == null)
            {
                CObject.ASSERT(false);
                return;
            }


            // The Satteldach wrapper computes cpe from the region and the chosen table.
            pBereich.LastUndBeiwerte.cpe = BerechneCPE_Satteldach_Fachregel2009(WindsogBerechnung, pBereich, WerteTabelleAufruf);
        }

    }
}
