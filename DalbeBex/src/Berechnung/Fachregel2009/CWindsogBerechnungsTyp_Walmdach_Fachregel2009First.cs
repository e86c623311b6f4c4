/*
 * Defines the Walmdach First type under Fachregel 2009. AnlegenBereiche creates a single ridge
 * strip "F" whose depth e comes from the eave length. BerechneCPE maps "F" to the Walmdach First
 * table and computes cpe through BerechneCPE_Walmdach_Fachregel2009. Unlike the Satteldach First
 * type, there is no Trogdach alternative.
 */
using ObbeNex;
using FenbeVan;
using SkiaSharp;
using Xamarin.Forms;

namespace DalbeBex.Berechnung.Fachregel2009
{
    public class CWindsogBerechnungsTyp_Walmdach_Fachregel2009First : CWindsogBerechnungsTyp_Base_Fachregel2009_Walmdach
    {
        //------------------------------------------------------------------------------
        public CWindsogBerechnungsTyp_Walmdach_Fachregel2009First() : base("Walmdach Fachregel 09",
                                                                           "First",
                                                                           "WalmdachFachregel2009First")
        {

        }


        //------------------------------------------------------------------------------
        public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            double trauflaenge = GetTrauflaenge(pKantenBerechnung);

            // The Traufe variant of the e helper is applied to the eave length, with no lower
            // bound.
            double e = GetE8_BeachteZiegelmass_WieFuerTraufe(WindsogBerechnung, trauflaenge, pKantenBerechnung);


            // Only the ridge strip is created; no interior strip exists for this type.
            AnlegenBereichStreifen(WStreifen: 0,
                                   HStreifen: e,
                                   Name: "F",
                                   pKantenBerechnung,
                                   Filterbar: false);

        }

        //------------------------------------------------------------------------------
        public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
        {
            // Only "F" selects a table; anything else leaves the delegate null.
            CTabellenCPEWertArray.T_InitTabellenCPEWertArray WerteTabelleAufruf = null;

            if (pBereich.Name == "F")
            {
                // A fixed Walmdach table, with no Satteldach or Trogdach choice as in the
                // Satteldach types.
                WerteTabelleAufruf = CWindsogBerechnungsTyp_Base_Fachregel2009_Walmdach.InitTabellenCPEWertArray_Walmdach_Fachregel2009_First;
            }

            // An unmatched name asserts and returns without assigning cpe.
            if (WerteTabelleAufruf == null)
            {
                CObject.ASSERT(false);
                return;
            }

            // The Walmdach wrapper produces the region's cpe from the selected table.
            pBereich.LastUndBeiwerte.cpe = BerechneCPE_Walmdach_Fachregel2009(WindsogBerechnung,
                                                                              pBereich,
                                                                              WerteTabelleAufruf);

        }

    }
}
