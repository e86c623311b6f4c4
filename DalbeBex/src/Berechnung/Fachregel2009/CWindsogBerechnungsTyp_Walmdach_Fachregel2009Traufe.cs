/*
 * Defines the Walmdach Traufe type under Fachregel 2009. AnlegenBereiche chooses the eave-side
 * strip by IstDreiecksFlaeche. A triangular surface gets a strip "O" of depth GrosseZahlBereich,
 * and any other surface gets a strip "T" of depth e. Both cases then add the interior strips "I0"
 * and "I90". BerechneCPE maps each name to a Walmdach table, with "O" reusing the Grat table, and
 * computes cpe through BerechneCPE_Walmdach_Fachregel2009.
 */
using ObbeNex;
using FenbeVan;
using SkiaSharp;
using Xamarin.Forms;

namespace DalbeBex.Berechnung.Fachregel2009
{
    public class CWindsogBerechnungsTyp_Walmdach_Fachregel2009Traufe : CWindsogBerechnungsTyp_Base_Fachregel2009_Walmdach
    {
        //------------------------------------------------------------------------------
        public CWindsogBerechnungsTyp_Walmdach_Fachregel2009Traufe() : base("Walmdach Fachregel 09",
                                                                            "Traufe",
                                                                            "WalmdachFachregel2009Traufe")
        {

        }


        //------------------------------------------------------------------------------
        public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            double trauflaenge = GetTrauflaenge(pKantenBerechnung);

            // e is derived from the eave length through the Traufe variant, but it is used only in
            // the non-triangular branch below.
            double e = GetE8_BeachteZiegelmass_WieFuerTraufe(WindsogBerechnung, trauflaenge, pKantenBerechnung);


            // The triangle test decides between an "O" strip with no computed depth and a "T"
            // strip bounded by e.
            if (IstDreiecksFlaeche(pKantenBerechnung))
            {	//Expertenschwatz 05.09
                // On a triangular surface the edge strip is named "O" and spans GrosseZahlBereich,
                // so the computed e is not used.
                AnlegenBereichStreifen(WStreifen: 0,
                                       HStreifen: GrosseZahlBereich,
                                       Name: "O",
                                       pKantenBerechnung,
                                       Filterbar: false);
            }
            else
            {
                // On any other surface the edge strip "T" takes the computed e as its depth.
                AnlegenBereichStreifen(WStreifen: 0,
                                            HStreifen: e,
                                            Name: "T",
                                            pKantenBerechnung,
                                            Filterbar: false);
            }

            // The interior strip "I0" is created in both branches.
            AnlegenBereichStreifen(WStreifen: 0,
                                       HStreifen: GrosseZahlBereich,
                                       Name: "I0",
                                       pKantenBerechnung,
                                       Filterbar: false);

            // "I90" is created as well, so every Walmdach Traufe edge gets two interior strips in
            // addition to its edge strip.
            AnlegenBereichStreifen(WStreifen: 0,
                                       HStreifen: GrosseZahlBereich,
                                       Name: "I90",
                                       pKantenBerechnung,
                                       Filterbar: false);



        }

        //-------------------------------------------------------------------------------
        public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
        {
            // The name is matched against each branch in turn; a name with no branch leaves the
            // delegate null.
            CTabellenCPEWertArray.T_InitTabellenCPEWertArray WerteTabelleAufruf = null;

            if (pBereich.Name == "O")
            {
                // The "O" strip from a triangular surface is rated with the Walmdach Grat table,
                // not with a separate Ortgang table.
                WerteTabelleAufruf = CWindsogBerechnungsTyp_Base_Fachregel2009_Walmdach.InitTabellenCPEWertArray_Walmdach_Fachregel2009_Grat;
            }
            else if (pBereich.Name == "GT")
            {
                WerteTabelleAufruf = CWindsogBerechnungsTyp_Base_Fachregel2009_Walmdach.InitTabellenCPEWertArray_Walmdach_Fachregel2009_Grat;
            }
            else if (pBereich.Name == "T")
            {
                // The "T" strip from a non-triangular surface uses the Walmdach Traufe table.
                WerteTabelleAufruf = CWindsogBerechnungsTyp_Base_Fachregel2009_Walmdach.InitTabellenCPEWertArray_Walmdach_Fachregel2009_Traufe;
            }
            else if (pBereich.Name == "I90")
            {
                // Both interior strips have their own Walmdach table; this one is for "I90".
                WerteTabelleAufruf = CWindsogBerechnungsTyp_Base_Fachregel2009_Walmdach.InitTabellenCPEWertArray_Walmdach_Fachregel2009_Innen90;
            }
            else if (pBereich.Name == "I0")
            {
                // The Innen0 table serves the "I0" strip created for every surface.
                WerteTabelleAufruf = CWindsogBerechnungsTyp_Base_Fachregel2009_Walmdach.InitTabellenCPEWertArray_Walmdach_Fachregel2009_Innen0;
            }

            // An unmatched name asserts and returns, leaving cpe unchanged.
            if (WerteTabelleAufruf == null)
            {
                CObject.ASSERT(false);
                return;
            }

            // The Walmdach wrapper computes cpe from the region and the selected table.
            pBereich.LastUndBeiwerte.cpe = BerechneCPE_Walmdach_Fachregel2009(WindsogBerechnung,
                                                                              pBereich,
                                                                              WerteTabelleAufruf);

        }

    }
}
