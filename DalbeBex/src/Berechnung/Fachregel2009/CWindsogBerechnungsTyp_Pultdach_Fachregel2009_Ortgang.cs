/*
 * Defines the Pultdach Ortgang type under Fachregel 2009. AnlegenBereiche derives e from the
 * edge's other length, not the eave length, and enforces a minimum depth of 1.5. It then lays an
 * edge strip "O" and an interior strip "I90". BerechneCPE maps "O" to the Pultdach Ortgang table
 * and "I90" to Innen90, and obtains the cpe through WindsogBerechnung.BerechneCPE.
 */
using ObbeNex;
using FenbeVan;
using SkiaSharp;
using System;
using System.Linq;
using Xamarin.Forms;

namespace DalbeBex.Berechnung.Fachregel2009
{
    public class CWindsogBerechnungsTyp_Pultdach_Fachregel2009_Ortgang : CWindsogBerechnungsTyp_Base_Fachregel2009_Pultdach
    {
        //------------------------------------------------------------------------------
        public CWindsogBerechnungsTyp_Pultdach_Fachregel2009_Ortgang() : base("Ortgang Fachregel 2009",
                                                                              "Ortgang",
                                                                              "Pultdach_Fachregel2009_Ortgang")
        {
        }

        //------------------------------------------------------------------------------
        public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            // The Ortgang strip is measured from GetOtherLaenge, while the Traufe types use
            // GetTrauflaenge.
            double laenge = GetOtherLaenge(pKantenBerechnung);


            // The Ortgang variant of the e helper is used here, matching the length taken above.
            double e = GetE8_BeachteZiegelmass_WieFuerOrtgang(WindsogBerechnung, laenge, pKantenBerechnung);

            // Clamps the strip depth from below. For example, e = 0.9 becomes 1.5, while e = 2.4
            // stays 2.4. Removing this clamp would narrow the "O" strip on short edges.
            e = Math.Max(1.5, e); //wichtig fuer Eingabemerker 3_2024!!!!!!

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
            // Only "O" and "I90" get a table; the same Pultdach Ortgang initialiser is also used
            // by the Durchdringung and Gaube types.
            CTabellenCPEWertArray.T_InitTabellenCPEWertArray WerteTabelleAufruf = null;

            if (pBereich.Name == "O")
            {
                WerteTabelleAufruf = CWindsogBerechnungsTyp_Base_Fachregel2009_Pultdach.InitTabellenCPEWertArray_Pultdach_Fachregel2009_Ortgang;
            }
            else if (pBereich.Name == "I90")
            {
                WerteTabelleAufruf = CWindsogBerechnungsTyp_Base_Fachregel2009_Pultdach.InitTabellenCPEWertArray_Innen90;
            }

            // An unmatched name asserts and returns without assigning cpe.
            if (WerteTabelleAufruf == null)
            {
                CObject.ASSERT(false);
                return;
            }

            // The generic lookup computes the cpe from the region and the selected table.
            pBereich.LastUndBeiwerte.cpe = WindsogBerechnung.BerechneCPE(pBereich, WerteTabelleAufruf);
        }

    }
}
