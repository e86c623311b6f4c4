/*
 * Defines the Pultdach type for the high eave under Fachregel 2009. AnlegenBereiche derives the
 * edge depth e from the eave length. It lays an edge strip "P" of that depth and an interior strip
 * "I180" of depth GrosseZahlBereich. BerechneCPE maps each of these two names to its Pultdach
 * table initialiser and lets WindsogBerechnung.BerechneCPE produce the cpe. The strip names
 * created here and the names tested in BerechneCPE must stay in step.
 */
using ObbeNex;
using FenbeVan;
using SkiaSharp;
using Xamarin.Forms;

namespace DalbeBex.Berechnung.Fachregel2009
{
    public class CWindsogBerechnungsTyp_Pultdach_Fachregel2009_HoheTraufe : CWindsogBerechnungsTyp_Base_Fachregel2009_Pultdach
    {
        //------------------------------------------------------------------------------
        public CWindsogBerechnungsTyp_Pultdach_Fachregel2009_HoheTraufe() : base("Pultdach Fachregel 2009",
                                                                                 "hoheTraufe",
                                                                                 "Pultdach_Fachregel2009_HoheTraufe")
        {
        }

        //------------------------------------------------------------------------------
        public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            double trauflaenge = GetTrauflaenge(pKantenBerechnung);

            // The Traufe variant of the e helper is fed with the eave length. No lower bound is
            // applied afterwards, unlike the Ortgang types, which raise e to at least 1.5.
            double e = GetE8_BeachteZiegelmass_WieFuerTraufe(WindsogBerechnung, trauflaenge, pKantenBerechnung);

            AnlegenBereichStreifen(WStreifen: 0,
                                   HStreifen: e,
                                   Name: "P",
                                   pKantenBerechnung,
                                   Filterbar: false);

            // The interior strip takes GrosseZahlBereich as its depth instead of e.
            AnlegenBereichStreifen(WStreifen: 0,
                                  HStreifen: GrosseZahlBereich,
                                  Name: "I180",
                                  pKantenBerechnung,
                                  Filterbar: false);
        }


        //------------------------------------------------------------------------------
        public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
        {
            // Stays null unless the region name is exactly "P" or "I180"; the comparison is
            // ordinal and case-sensitive.
            CTabellenCPEWertArray.T_InitTabellenCPEWertArray WerteTabelleAufruf = null;

            if (pBereich.Name == "P")
            {
                WerteTabelleAufruf = CWindsogBerechnungsTyp_Base_Fachregel2009_Pultdach.InitTabellenCPEWertArray_PultOben;
            }
            else if (pBereich.Name == "I180")
            {
                WerteTabelleAufruf = CWindsogBerechnungsTyp_Base_Fachregel2009_Pultdach.InitTabellenCPEWertArray_Innen180;
            }

            // Any other name trips the assertion and returns without touching cpe. Renaming a
            // strip in AnlegenBereiche without updating this mapping therefore leaves that
            // region's cpe as it was.
            if (WerteTabelleAufruf == null)
            {
                CObject.ASSERT(false);
                return;
            }

            // Pultdach types call the generic lookup on WindsogBerechnung directly. The Satteldach
            // and Walmdach types go through their own wrapper instead.
            pBereich.LastUndBeiwerte.cpe = WindsogBerechnung.BerechneCPE(pBereich, WerteTabelleAufruf);
        }

    }
}
