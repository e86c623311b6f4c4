/*
 * Defines the Pultdach type for the low eave under Fachregel 2009. It follows the high-eave type
 * step for step but uses the names "T" and "I0" and the tables TraufeNiedrig and Innen0.
 * AnlegenBereiche creates an edge strip of depth e and an interior strip of depth
 * GrosseZahlBereich. BerechneCPE turns the region name back into the matching table initialiser
 * and passes it to WindsogBerechnung.BerechneCPE.
 */
using ObbeNex;
using FenbeVan;
using SkiaSharp;
using Xamarin.Forms;

namespace DalbeBex.Berechnung.Fachregel2009
{
    public class CWindsogBerechnungsTyp_Pultdach_Fachregel2009_NiedrigeTraufe : CWindsogBerechnungsTyp_Base_Fachregel2009_Pultdach
    {
        //------------------------------------------------------------------------------
        public CWindsogBerechnungsTyp_Pultdach_Fachregel2009_NiedrigeTraufe() : base("Pultdach Fachregel 2009",
                                                                                     "niedrige Traufe",
                                                                                     "Pultdach_Fachregel2009_NiedrigeTraufe")
        {
        }

        //------------------------------------------------------------------------------
        public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            double trauflaenge = GetTrauflaenge(pKantenBerechnung);

            // e comes from the eave length through the Traufe variant of the helper. It is used
            // unchanged as the depth of strip "T", with no minimum imposed here.
            double e = GetE8_BeachteZiegelmass_WieFuerTraufe(WindsogBerechnung, trauflaenge, pKantenBerechnung);


            AnlegenBereichStreifen(WStreifen: 0,
                                                  HStreifen: e,
                                                  Name: "T",
                                                  pKantenBerechnung,
                                                  Filterbar: false);

            // The interior strip "I0" uses GrosseZahlBereich as its depth rather than a computed
            // e.
            AnlegenBereichStreifen(WStreifen: 0,
                                   HStreifen: GrosseZahlBereich,
                                   Name: "I0",
                                   pKantenBerechnung,
                                   Filterbar: false);
        }


        //------------------------------------------------------------------------------
        public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
        {
            // The delegate stays null for any name other than "T" or "I0".
            CTabellenCPEWertArray.T_InitTabellenCPEWertArray WerteTabelleAufruf = null;

            if (pBereich.Name == "T")
            {
                WerteTabelleAufruf = CWindsogBerechnungsTyp_Base_Fachregel2009_Pultdach.InitTabellenCPEWertArray_TraufeNiedrig;
            }
            else if (pBereich.Name == "I0")
            {
                WerteTabelleAufruf = CWindsogBerechnungsTyp_Base_Fachregel2009_Pultdach.InitTabellenCPEWertArray_Innen0;
            }

            // An unknown name only raises the assertion and returns early. cpe keeps its previous
            // value, so both names must match those created in AnlegenBereiche.
            if (WerteTabelleAufruf == null)
            {
                CObject.ASSERT(false);
                return;
            }

            // The chosen initialiser is passed to the generic lookup on WindsogBerechnung, which
            // returns the cpe stored on the region.
            pBereich.LastUndBeiwerte.cpe = WindsogBerechnung.BerechneCPE(pBereich, WerteTabelleAufruf);
        }

    }
}
