/*
 * Defines the Satteldach First type under Fachregel 2009. AnlegenBereiche creates just one strip
 * "F", whose depth e is derived from the eave length, and no interior strip. BerechneCPE asks
 * GetCPEFctSattelOderTrogdach to choose between the Satteldach and Trogdach First tables for the
 * region's edge. It then computes cpe through BerechneCPE_Satteldach_Fachregel2009.
 */
using ObbeNex;
using FenbeVan;
using SkiaSharp;
using Xamarin.Forms;

namespace DalbeBex.Berechnung.Fachregel2009
{
    public class CWindsogBerechnungsTyp_Satteldach_Fachregel2009First : CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach
    {
        //------------------------------------------------------------------------------
        public CWindsogBerechnungsTyp_Satteldach_Fachregel2009First() : base("Satteldach Fachregel 2009",
                                                                        "First",
                                                                        "Satteldach_Fachregel2009First")
        {
        }


        //------------------------------------------------------------------------------
        public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            double dachtraufe = GetTrauflaenge(pKantenBerechnung);

            // The ridge strip depth comes from the eave length via the Traufe variant of the
            // helper, with no minimum applied.
            double e = GetE8_BeachteZiegelmass_WieFuerTraufe(WindsogBerechnung, dachtraufe, pKantenBerechnung);


            // A single strip of depth e; unlike the Traufe and Ortgang types, no interior strip is
            // added for the ridge.
            AnlegenBereichStreifen(WStreifen: 0,
                                   HStreifen: e,
                                   Name: "F",
                                   pKantenBerechnung,
                                   Filterbar: false);
        }


        //------------------------------------------------------------------------------
        public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
        {
            // Only the name "F" leads to a table; every other name leaves this null.
            CTabellenCPEWertArray.T_InitTabellenCPEWertArray WerteTabelleAufruf = null;

            if (pBereich.Name == "F")
            {
                // Both First initialisers are passed, and the helper returns the Satteldach or the
                // Trogdach one based on the calculation and the region's edge calculation.
                WerteTabelleAufruf = GetCPEFctSattelOderTrogdach(WindsogBerechnung,
                                                             pBereich.pKantenBerechnung,
                                                             CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Satteldach_Fachregel2009_First,
                                                             CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Trogdach_Fachregel2009_First);
            }

            // An unmatched name, or a null returned by the helper, asserts and returns with cpe
            // unchanged.
            if (WerteTabelleAufruf == null)
            {
                CObject.ASSERT(false);
                return;
            }

            // The Satteldach wrapper is used instead of calling WindsogBerechnung.BerechneCPE
            // directly.
            pBereich.LastUndBeiwerte.cpe = BerechneCPE_Satteldach_Fachregel2009(WindsogBerechnung, pBereich, WerteTabelleAufruf);
        }

    }
}
