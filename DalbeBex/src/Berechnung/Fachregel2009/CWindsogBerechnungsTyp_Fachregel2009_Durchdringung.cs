/*
 * Registers the Durchdringung calculation type of the Fachregel 2009 family and fills in its two
 * steps. AnlegenBereiche hands region creation to a shared helper. BerechneCPE gives each region
 * the cpe that the Ortgang rules of Pultdach or Satteldach would give at the object's roof pitch.
 * No region name is checked, so every region of the edge gets the same lookup.
 */
using ObbeNex;
using FenbeVan;
using SkiaSharp;
using Xamarin.Forms;

namespace DalbeBex.Berechnung.Fachregel2009
{
    public class CWindsogBerechnungsTyp_Fachregel2009_Durchdringung : CWindsogBerechnungsTyp_Base_Fachregel2009
    {
        public CWindsogBerechnungsTyp_Fachregel2009_Durchdringung() : base(BerechnungsTypMenuName: "Durchdringung Fachregel 2009",
                                                                      Name: "Durchdringung",
                                                                      Stringtable_Name: "Fachregel2009_Durchdringung")
        {
        }

        public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            // The type instance is passed along so the helper can create the regions for this type
            // on the given edge calculation.
            WindsogBerechnungsTyp_Fachregel2009_Durchdringung_AnlegenBereiche(this, WindsogBerechnung, pKantenBerechnung);
        }

        public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
        {
            // Unlike the Gaube type, the pitch here is DachNeigung of the edge's calculation
            // object. Both Ortgang table initialisers are handed over, and
            // BerechneCPE_WieOrtgangPultOderSatteldach picks the one that applies.
            double dachNeigung = pBereich.pKantenBerechnung.pBerechnungsObject.DachNeigung;

            //------------------------ wie fuer den Ortgang der Pult bzw. Satteldaecher berechnen.
            pBereich.LastUndBeiwerte.cpe = BerechneCPE_WieOrtgangPultOderSatteldach(WindsogBerechnung,
                                                                                    DachNeigung: dachNeigung,
                                                                                    WerteTabelleAufruf_Satteldach: CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Satteldach_Fachregel2009_Ortgang,
                                                                                    WerteTabelleAufruf_Pultdach: CWindsogBerechnungsTyp_Base_Fachregel2009_Pultdach.InitTabellenCPEWertArray_Pultdach_Fachregel2009_Ortgang);
        }

    }
}
