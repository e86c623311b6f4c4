/*
 * Defines the Walmdach Grat type under Fachregel 2009. AnlegenBereiche derives one depth from the
 * eave length and one from the other length, both through the Ortgang variant of the e helper and
 * both raised to at least 1.0. It creates two strips named "G". IstDreiecksFlaeche decides which
 * depth goes to which strip. Because both strips share the name, BerechneCPE gives them the same
 * Walmdach Grat table and the same wrapper.
 */
using ObbeNex;
using FenbeVan;
using SkiaSharp;
using System;
using System.Linq;
using Xamarin.Forms;

namespace DalbeBex.Berechnung.Fachregel2009
{
    public class CWindsogBerechnungsTyp_Walmdach_Fachregel2009Grat : CWindsogBerechnungsTyp_Base_Fachregel2009_Walmdach
    {
        //------------------------------------------------------------------------------
        public CWindsogBerechnungsTyp_Walmdach_Fachregel2009Grat() : base("Walmdach Fachregel 09",
                                                                          "Grat",
                                                                          "WalmdachFachregel2009Grat")
        {

        }


        //------------------------------------------------------------------------------
        public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            double trauflaenge = GetTrauflaenge(pKantenBerechnung);
            // Both edge lengths are needed because each hip strip uses one of them.
            double seitenlaenge = GetOtherLaenge(pKantenBerechnung);

            // The Ortgang variant is used for both lengths, including the eave length.
            double eTraufe = GetE8_BeachteZiegelmass_WieFuerOrtgang(WindsogBerechnung, trauflaenge, pKantenBerechnung);
            double eSeite = GetE8_BeachteZiegelmass_WieFuerOrtgang(WindsogBerechnung, seitenlaenge, pKantenBerechnung);

            // Both depths are clamped from below. For example, eTraufe 0.6 becomes 1.0, while
            // eSeite 2.2 stays 2.2.
            eTraufe = Math.Max(1.0, eTraufe);
            eSeite = Math.Max(1.0, eSeite);

            double e = 0.0;
            // On a triangular surface the first strip takes the side depth, otherwise the eave
            // depth. With the numbers above, a triangle gets 2.2 and a non-triangle gets 1.0.
            if (IstDreiecksFlaeche(pKantenBerechnung))  //Expertenschwatz 05.09
            {
                e = eSeite;
            }
            else
            {
                e = eTraufe;
            }

            // First of two strips with the same name "G"; its depth is the one chosen just above.
            AnlegenBereichStreifen(WStreifen: 0,
                                   HStreifen: e,
                                   Name: "G",
                                   pKantenBerechnung,
                                   Filterbar: false);

            // The same test is repeated with the assignments swapped, so the second strip always
            // gets whichever depth the first one did not.
            if (IstDreiecksFlaeche(pKantenBerechnung))  //Expertenschwatz 05.09
            {
                e = eTraufe;
            }
            else
            {
                e = eSeite;
            }

            // The second strip, also named "G", so BerechneCPE treats it exactly like the first.
            // With the earlier numbers, a triangle gets 1.0 here and a non-triangle gets 2.2.
            AnlegenBereichStreifen(WStreifen: 0,
                                  HStreifen: e,
                                  Name: "G",
                                  pKantenBerechnung,
                                  Filterbar: false);
        }

        //-------------------------------------------------------------------------------
        public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
        {
            // Only "G" maps to a table, and both strips carry that name.
            CTabellenCPEWertArray.T_InitTabellenCPEWertArray WerteTabelleAufruf = null;

            if (pBereich.Name == "G")
            {
                WerteTabelleAufruf = CWindsogBerechnungsTyp_Base_Fachregel2009_Walmdach.InitTabellenCPEWertArray_Walmdach_Fachregel2009_Grat;
            }

            // Any other name asserts and returns with cpe unchanged.
            if (WerteTabelleAufruf == null)
            {
                CObject.ASSERT(false);
                return;
            }

            // The Walmdach wrapper computes the same kind of cpe for both "G" strips from the Grat
            // table.
            pBereich.LastUndBeiwerte.cpe = BerechneCPE_Walmdach_Fachregel2009(WindsogBerechnung,
                                                                              pBereich,
                                                                              WerteTabelleAufruf);

        }

    }
}
