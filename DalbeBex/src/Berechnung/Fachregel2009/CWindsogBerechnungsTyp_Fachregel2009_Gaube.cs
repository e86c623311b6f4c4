/*
 * Defines the Gaube calculation type of the Fachregel 2009 family. AnlegenBereiche creates a
 * single region "$G$". BerechneCPE does not look at the region name and assigns the cpe that the
 * Ortgang rules of Pultdach or Satteldach would give. The pitch it uses is
 * DachneigungDerHauptdachflaecheFuerGauben, not DachNeigung, so the dormer is rated with the pitch
 * stored for the main roof surface.
 */
using ObbeNex;
using FenbeVan;
using SkiaSharp;
using Xamarin.Forms;

namespace DalbeBex.Berechnung.Fachregel2009
{
    public class CWindsogBerechnungsTyp_Fachregel2009_Gaube : CWindsogBerechnungsTyp_Base_Fachregel2009
    {
        //------------------------------------------------------------------------------
        public CWindsogBerechnungsTyp_Fachregel2009_Gaube() : base("Gaube Fachregel 2009",
                                                                             "Gaube",
                                                                             "Gaube2009_Durchdringung")
        {
        }

        //------------------------------------------------------------------------------
        public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            // A single strip of width 0 and depth GrosseZahlBereich; no edge distance e is derived
            // for this type. Filterbar is false here, as for every strip created in these files.
            AnlegenBereichStreifen(WStreifen: 0,
                                   HStreifen: GrosseZahlBereich,
                                   Name: "$G$",
                                   pKantenBerechnung,
                                   Filterbar: false);
        }





        //------------------------------------------------------------------------------
        public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
        {

            // This pitch property is the only input that separates the Gaube lookup from the
            // Durchdringung one, which calls the same helper with the same two tables. Switching
            // it back to DachNeigung would change the cpe of every dormer region.
            double dachNeigung = pBereich.pKantenBerechnung.pBerechnungsObject.DachneigungDerHauptdachflaecheFuerGauben; //wichtig fuer Eingabemerker 3_2024!!!!!!


            //------------------------ wie fuer den Ortgang der Pult bzw. Satteldaecher berechnen.
            pBereich.LastUndBeiwerte.cpe = BerechneCPE_WieOrtgangPultOderSatteldach(WindsogBerechnung,
                                                                                          DachNeigung: dachNeigung,
                                                                                          WerteTabelleAufruf_Satteldach: CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Satteldach_Fachregel2009_Ortgang,
                                                                                          WerteTabelleAufruf_Pultdach: CWindsogBerechnungsTyp_Base_Fachregel2009_Pultdach.InitTabellenCPEWertArray_Pultdach_Fachregel2009_Ortgang
                                                                                         );
        }

    }
}
