/*
 * Defines the Walmdach Kehle type under Fachregel 2009. AnlegenBereiche lays one valley strip "K"
 * of fixed depth 1.0, without deriving e from any edge length. BerechneCPE maps "K" to the
 * Walmdach Kehle table and computes cpe through BerechneCPE_Walmdach_Fachregel2009.
 */
using ObbeNex;
using FenbeVan;
using SkiaSharp;
using Xamarin.Forms;

namespace DalbeBex.Berechnung.Fachregel2009
{
    public class CWindsogBerechnungsTyp_Walmdach_Fachregel2009Kehle : CWindsogBerechnungsTyp_Base_Fachregel2009_Walmdach
    {
        //------------------------------------------------------------------------------
        public CWindsogBerechnungsTyp_Walmdach_Fachregel2009Kehle() : base("Walmdach Fachregel 09",
                                                                           "Kehle",
                                                                           "WalmdachFachregel2009Kehle")
        {

        }


        //------------------------------------------------------------------------------
        public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            // A constant depth of 1.0 is used for every edge, whatever its length, so this is the
            // only strip in these types that no e helper is involved in.
            double e = 1.0;


            // A single strip; no interior strip is created for the valley.
            AnlegenBereichStreifen(WStreifen: 0,
                                   HStreifen: e,
                                   Name: "K",
                                   pKantenBerechnung,
                                   Filterbar: false);
        }


        //------------------------------------------------------------------------------
        public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung,
                                                             CBerechnungsObjectBereich pBereich)
        {
            CTabellenCPEWertArray.T_InitTabellenCPEWertArray WerteTabelleAufruf = null;

            // Only the name "K" leads to a table.
            if (pBereich.Name == "K")
            {
                WerteTabelleAufruf = CWindsogBerechnungsTyp_Base_Fachregel2009_Walmdach.InitTabellenCPEWertArray_Walmdach_Fachregel2009_Kehle;
            }

            // An unmatched name asserts and returns without setting cpe.
            if (WerteTabelleAufruf == null)
            {
                CObject.ASSERT(false);
                return;
            }

            // The Walmdach wrapper turns the Kehle table into the region's cpe.
            pBereich.LastUndBeiwerte.cpe = BerechneCPE_Walmdach_Fachregel2009(WindsogBerechnung,
                                                                              pBereich,
                                                                              WerteTabelleAufruf);

        }

    }
}
