/*
 * Describes the dormer case. One strip named $G$ covers the whole edge, and its cpe comes from the
 * same verge-like lookup used for penetrations.
 */
using System;

namespace DalbeBex.Berechnung.Eurocode2005
{
    public class CWindsogBerechnungsTyp_Gaube : CWindsogBerechnungsTyp_PultdachOrtgang_Base
    {
        public CWindsogBerechnungsTyp_Gaube()
            : base("Gaube EC2005", "Gaube", "GaubeEC2005_Gaube")
        {
        }
        public override void AnlegenBereiche(CWindsogBerechnung WindsogBerechnung, CKantenBerechnung pKantenBerechnung)
        {
            // The strip runs from 0 to GrosseZahlBereich, so a single area takes the full edge
            // length.
            AnlegenBereichStreifen(0.0, GrosseZahlBereich, "$G$", pKantenBerechnung, false);
        }

        public override void BerechneCPE(CWindsogBerechnung WindsogBerechnung, CBerechnungsObjectBereich pBereich)
        {
            // Uses the pitch stored for the main roof surface of dormers, not the object's own
            // DachNeigung.
            double DachNeigung = pBereich.pKantenBerechnung.pBerechnungsObject.DachneigungDerHauptdachflaecheFuerGauben;
            pBereich.LastUndBeiwerte.cpe = DalbeBex.Berechnung.Fachregel2009.CWindsogBerechnungsTyp_Base_Fachregel2009.BerechneCPE_WieOrtgangPultOderSatteldach(WindsogBerechnung, DachNeigung, CWindsogBerechnungsTyp_Base_Eurocode2005_Satteldach.InitTabellenCPEWertArray_G90_Satteldach, CWindsogBerechnungsTyp_Base_Eurocode2005_Pultdach.InitTabellenCPEWertArray_G90);
        }

        protected override void GetFNamen(double z1, double z2, out String NameF1, out String NameF2)
        {
            NameF1 = NameF2 = "$G$";
        }
    }
}
