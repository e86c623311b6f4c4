/*
 * Defines the Satteldach Ortgang type under Fachregel 2009. AnlegenBereiche takes e from the
 * edge's other length and raises it to at least 1.5. It lays a strip "O" of that depth and an
 * interior strip "I90". For each of the two names, BerechneCPE has GetCPEFctSattelOderTrogdach
 * pick between the Satteldach and Trogdach tables for that zone. The chosen table goes to
 * BerechneCPE_Satteldach_Fachregel2009. Names created and names tested must match, or the region
 * is skipped after an assertion.
 */
using ObbeNex;
using FenbeVan;
using SkiaSharp;
using System;
using System.Linq;
using Xamarin.Forms;

namespace DalbeBex.Berechnung.Fachregel2009
{
    public class CWindsogBerechnungsTyp_Satteldach_Fachregel2009Ortgang : CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach
    {
        //------------------------------------------------------------------------------
        public CWindsogBerechnungsTyp_Satteldach_Fachregel2009Ortgang() : base("Satteldach Fachregel 2009",
                                                                               "Ortgang",
                                                                               "Satteldach_Fachregel2009Ortgang")
        {
        }


        //------------------------------------------------------------------------------
        public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            // The Ortgang strip is measured from GetOtherLaenge, just as in the Pultdach Ortgang
            // type.
            double laenge = GetOtherLaenge(pKantenBerechnung);


            // The Ortgang variant of the e helper matches the length taken above.
            double e = GetE8_BeachteZiegelmass_WieFuerOrtgang(WindsogBerechnung, laenge, pKantenBerechnung);

            // Same lower bound as the Pultdach Ortgang type, with the arguments in swapped order.
            // For example, e = 1.2 becomes 1.5, while e = 3.0 is kept.
            e = Math.Max(e, 1.5); //wichtig fuer Eingabemerker 3_2024!!!!!!



            // The edge strip "O" uses the clamped e as its depth.
            AnlegenBereichStreifen(WStreifen: 0,
                                   HStreifen: e,
                                   Name: "O",
                                   pKantenBerechnung,
                                   Filterbar: false);


            // The interior strip "I90" takes GrosseZahlBereich as its depth.
            AnlegenBereichStreifen(WStreifen: 0,
                                   HStreifen: GrosseZahlBereich,
                                   Name: "I90",
                                   pKantenBerechnung,
                                   Filterbar: false);
        }


        //------------------------------------------------------------------------------
        public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
        {
            // Filled only for "O" or "I90"; any other name leaves it null.
            CTabellenCPEWertArray.T_InitTabellenCPEWertArray WerteTabelleAufruf = null;

            if (pBereich.Name == "O")
            {
                // Satteldach and Trogdach Ortgang initialisers are both offered; the helper
                // decides which one applies to this edge.
                WerteTabelleAufruf = GetCPEFctSattelOderTrogdach(WindsogBerechnung,
                                                             pBereich.pKantenBerechnung,
                                                             CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Satteldach_Fachregel2009_Ortgang,
                                                             CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Trogdach_Fachregel2009_Ortgang);
            }
            else if (pBereich.Name == "I90")
            {
                // The interior zone also chooses between Satteldach and Trogdach Innen90 tables,
                // unlike the Pultdach type, which always uses Innen90.
                WerteTabelleAufruf = GetCPEFctSattelOderTrogdach(WindsogBerechnung,
                                                             pBereich.pKantenBerechnung,
                                                             CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Satteldach_Fachregel2009_Innen90,
                                                             CWindsogBerechnungsTyp_Base_Fachregel2009_Satteldach.InitTabellenCPEWertArray_Trogdach_Fachregel2009_Innen90);
            }

            // Null here means either an unmatched name or no table from the helper. Either way the
            // method asserts and returns without setting cpe.
            if (WerteTabelleAufruf == null)
            {
                CObject.ASSERT(false);
                return;
            }


            // The Satteldach wrapper turns the selected table into the region's cpe.
            pBereich.LastUndBeiwerte.cpe = BerechneCPE_Satteldach_Fachregel2009(WindsogBerechnung, pBereich, WerteTabelleAufruf);
        }

    }
}
